/*
 * Maps the "StockFilter" table, keyed by ProductID with no AutoIncrement, so each row takes an
 * existing product ID.
 */
using System;
using Chloe.Annotations;
namespace BELRIVEL.Entity
{
    [Table(Name = "StockFilter")]
    public class StockFilter
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
