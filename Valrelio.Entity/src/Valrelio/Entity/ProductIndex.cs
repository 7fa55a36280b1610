/*
 * Maps the ProductIndex table, keyed by ProductID, with part number, manufacturer and an index
 * string.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 产品索引表
    /// </summary>
    [Table(Name = "ProductIndex")]
    public class ProductIndex
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Index { get; set; }
        /// <summary>
        /// Not stored; it stays null unless code computes it.
        /// </summary>
        [NotMapped]
        public string LinkUrl { get; set; }
    }
}
