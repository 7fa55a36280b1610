/*
 * ArticleAuthor is a row of the ArticleAuthor table. Its AuthorID is the value Article.AuthorID
 * points to.
 */
using System;
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "ArticleAuthor")]
    public class ArticleAuthor
    {
        /// <summary>
        /// Not marked auto-increment, so the key comes from the code that creates the row.
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public Guid? AuthorID { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public string SameAs { get; set; }
    }
}
