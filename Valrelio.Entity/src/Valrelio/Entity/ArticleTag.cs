/*
 * ArticleTag holds one tag of an article, linked by ArticleNo. Count and LinkUrl are not mapped
 * and exist only on the in-memory object. No Table attribute, so Chloe maps it by class name.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 文章标签/关键词
    /// </summary>
    public class ArticleTag
    {
        [Chloe.Annotations.AutoIncrement]
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public string ArticleNo { get; set; }
        public string Tag { get; set; }
        [Chloe.Annotations.NotMapped]
        public int Count { get; set; }
        [Chloe.Annotations.NotMapped]
        public string LinkUrl { get; set; }
    }
}
