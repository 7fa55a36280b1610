/*
 * One comment row: blog, reply and comment IDs, the commenter's name, head image URL and text, the
 * post's author and title, two flags and a time.
 */
using System;

namespace Valrelio.Entity
{
    public class Personal_CommentModel
    {

        public int? BlogID { get; set; }
        public int? ReplyID { get; set; }
        public int? CommentID	 { get; set; }
        public int? CommentUserID {get;set;}


        public string CommentUserName	{ get; set; }
        public string CommentHeadUrl { get; set; }
        public string CommentContent { get; set; }
        public string Author { get; set; }
        public string Title	{ get; set; }

        /// <summary>
        /// 子评论是否自己发的
        /// </summary>
        public bool? IsMyself{ get; set; }
        /// <summary>
        /// 是否一级评论
        /// </summary>
        public bool? IsFirstReply{ get; set; }
        /// <summary>
        /// Stored separately from CreateTime; this class does not derive one from the other.
        /// </summary>
        public string EnglishMonth {get;set;}
        public DateTime?	CreateTime { get; set; }
    }
}
