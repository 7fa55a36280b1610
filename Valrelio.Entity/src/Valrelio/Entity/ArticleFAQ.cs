/*
 * ArticleFAQ holds one question and answer pair of an article, linked by ArticleID rather than
 * ArticleNo; ID is auto-increment.
 */
using System;
using TALVARIO.DB;


namespace Valrelio.Entity
{
    /// <summary>
    /// 文章问答
    /// </summary>
    public class ArticleFAQ
    {
        [Chloe.Annotations.AutoIncrement]
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public int ID { get; set; }
        public Guid? ArticleID { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
