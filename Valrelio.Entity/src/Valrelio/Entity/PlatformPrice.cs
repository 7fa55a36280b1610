/*
 * Maps PlatformPrice rows: one row per Guid ID holding a distributor's stock, currency and up to
 * eight quantity and price pairs for a product.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "PlatformPrice")]
    public class PlatformPrice
    {
        /// <summary>
        /// ID is a nullable Guid with no default and no AutoIncrement, so it has to be set before
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public int? ProductID { get; set; }
        public string Distributor { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public int? MallQty { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Every pair is nullable and has no default, so pairs a row does not use are read back as
        /// null, not zero.
        /// </summary>
        public int? Qty1 { get; set; }
        public decimal? Price1 { get; set; }
        public int? Qty2 { get; set; }
        public decimal? Price2 { get; set; }
        public int? Qty3 { get; set; }
        public decimal? Price3 { get; set; }
        public int? Qty4 { get; set; }
        public decimal? Price4 { get; set; }
        public int? Qty5 { get; set; }
        public decimal? Price5 { get; set; }
        public int? Qty6 { get; set; }
        public decimal? Price6 { get; set; }
        public int? Qty7 { get; set; }
        public decimal? Price7 { get; set; }
        public int? Qty8 { get; set; }
        public decimal? Price8 { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
