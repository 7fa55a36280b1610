/*
 * Maps reader comments to the ArticleComments table, linked to an article by ArticleID, with the
 * article title copied onto each row. Replies point to their parent through ParentCommentsId,
 * which is 0 for top-level comments per its summary. ChildrenCommentsList is not stored and is
 * where a tree is assembled in memory: comments 9 and 12 with ParentCommentsId 7 go into comment
 * 7's list.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 文章评论表
    /// </summary>
    [Table(Name = "ArticleComments")]
    public class ArticleComments
    {
        /// <summary>
        /// 文章评论ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ArticleCommentsID { get; set; }
        /// <summary>
        /// 文章ID
        /// </summary>
        public Guid? ArticleID { get; set; }
        /// <summary>
        /// 文章标题
        /// </summary>
        public string ArticleTitle { get; set; }
        /// <summary>
        /// Display name given by the commenter, stored as plain text beside Email.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 评论内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 父评级Id 默认为0
        /// </summary>
        public int? ParentCommentsId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool? IsVisible { get; set; }
        /// <summary>
        /// 子评论
        /// </summary>
        [NotMapped]
        public List<ArticleComments> ChildrenCommentsList { get; set; }
    }
}
