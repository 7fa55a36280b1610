/*
 * Maps three tables around product description text: descriptions keyed by ProductID, weighted
 * keywords with related URLs, and rows that tie a ProductId to a State with create and update
 * times.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "ProductDescription")]
    public class ProductDescription
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Description { get; set; }
        public DateTime? CreateTime { get; set; }
    }

    [Table("ProductDescriptionKeyword")]
    public class ProductDescriptionKeyword
    {
        public Guid Id { get; set; }
        public string Keyword { get; set; }
        public string RelatedUrl { get; set; }
        public int Weight { get; set; }
        public DateTime CreateTime { get; set; }
    }

    [Table(Name = "ProductDescriptionNeedUpdate")]
    public class ProductDescriptionNeedUpdate
    {
        /// <summary>
        /// The Guid key makes each row its own record, so the same ProductId can appear in several
        /// rows.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        public int ProductId { get; set; }
        public int State { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
    }
}
