/*
 * ArticleComments is a row of the ArticleComments table holding one comment on an article, linked
 * by ArticleID, with a visibility flag. A reply points to another comment's id through
 * ParentCommentsId.
 */
using System;
using System.Collections.Generic;
using TALVARIO.DB;

namespace Valrelio.Entity
{
    /// <summary>
    /// 文章评论
    /// </summary>
    [Chloe.Annotations.Table(Name = "ArticleComments")]
    public class ArticleComments
    {
        [Chloe.Annotations.AutoIncrement]
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public int ArticleCommentsID { get; set; }
        public Guid? ArticleID { get; set; }
        public string ArticleTitle { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Content { get; set; }
        public int? ParentCommentsId { get; set; }
        public DateTime? CreateTime { get; set; }
        public bool? IsVisible { get; set; }
        /// <summary>
        /// Not stored; holds child comments gathered in memory to build a tree, and stays null
        /// until filled.
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public List<ArticleComments> ChildrenCommentsList { get; set; }
    }


}
