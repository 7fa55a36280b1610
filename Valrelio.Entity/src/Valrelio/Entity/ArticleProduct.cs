/*
 * ArticleProduct is a row linking an article, by ArticleNo, to a product by ProductID, PartNo and
 * MFG. ID is auto-increment, so the database assigns it on insert.
 */
using System;
using TALVARIO.DB;

namespace Valrelio.Entity
{
    /// <summary>
    /// 文章型号对象
    /// </summary>
    [Chloe.Annotations.Table(Name = "ArticleProduct")]
    public class ArticleProduct
    {
        [Chloe.Annotations.AutoIncrement]
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public int ID { get; set; }

        public string ArticleNo { get; set; }

        public int? ProductID { get; set; }

        public DateTime? CreateTime { get; set; }

        public string PartNo { get; set; }
        public string MFG { get; set; }

    }
}
