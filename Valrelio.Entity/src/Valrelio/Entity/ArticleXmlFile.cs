/*
 * ArticleXmlFile records a file name and path. CreateAt is set to local time when the object is
 * built, not by the database.
 */
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "ArticleXmlFile")]
    public class ArticleXmlFile
    {
        [Chloe.Annotations.AutoIncrement]
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public DateTime CreateAt { get; set; } = DateTime.Now;
    }
}
