/*
 * Maps the PriceFilter table, keyed by ProductID, holding the part number, manufacturer, a link
 * URL and a creation time.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 价格筛选配件表
    /// </summary>
    [Table(Name = "PriceFilter")]
    public class PriceFilter
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
