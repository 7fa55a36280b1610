/*
 * Holds four small tables around articles. ArticleProduct and ArticleTag link an article to a
 * product or a tag through ArticleNo, ArticleFAQ attaches question-and-answer pairs through
 * ArticleID, and ArticleXmlFile records a file name and path. Each has an int ID marked
 * [AutoIncrement], so the database assigns it on insert. ArticleTag's Count and LinkUrl are
 * [NotMapped] and carry only values set in code.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 文章和产品关系
    /// </summary>
    [Table(Name = "ArticleProduct")]
    public class ArticleProduct
    {
        /// <summary>
        /// ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        /// <summary>
        /// 文章编号
        /// </summary>
        public string ArticleNo { get; set; }

        /// <summary>
        /// 产品Id
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// CreateTime
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// PartNo
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
    }

    /// <summary>
    /// 文章与tag关系
    /// </summary>
    public class ArticleTag
    {
        /// <summary>
        /// ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        /// <summary>
        /// 文章编号
        /// </summary>
        public string ArticleNo { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// tag文章数量
        /// </summary>
        [NotMapped]
        public int Count { get; set; }
        /// <summary>
        /// 链接
        /// </summary>
        [NotMapped]
        public string LinkUrl { get; set; }
    }

    /// <summary>
    /// 文章常见问题
    /// </summary>
    public class ArticleFAQ
    {
        /// <summary>
        /// ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        /// <summary>
        /// 文章Id
        /// </summary>
        public Guid? ArticleID { get; set; }

        /// <summary>
        /// 问题
        /// </summary>
        public string Question { get; set; }

        /// <summary>
        /// 回答
        /// </summary>
        public string Answer { get; set; }
    }


    /// <summary>
    /// 文章xml文件
    /// </summary>
    [Table(Name ="ArticleXmlFile")]
    public class ArticleXmlFile
    {
        /// <summary>
        /// Id
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        /// <summary>
        /// Name of the recorded file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Storage path recorded for the file. Nothing here checks that it exists.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// DateTime.Now runs when the object is constructed, not when the row is saved, so it
        /// stamps local server time at creation unless a caller overwrites it. A row read back by
        /// Chloe gets the stored value assigned over it.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
    }


}
