/*
 * Maps the PopularSearches table, keyed by ProductID, with part number, manufacturer, an index
 * string and a creation time.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 热门搜索表
    /// </summary>
    [Table(Name = "PopularSearches")]
    public class PopularSearches
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Index { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
