/*
 * Database row describing one part with its maker, package, date code, quantity and link.
 */
using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    public class RecentSpot
    {
        /// <summary>
        /// NonAutoIncrement tells Chloe not to generate this key, so every insert must set Id
        /// itself.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        [NonAutoIncrement]
        public int Id { get; set; }
        public int? ProductId { get; set; }
        public string? PartNo { get; set; }
        public string? MFG { get; set; }
        public string? Package { get; set; }
        public string? DateCode { get; set; }
        public int Qty { get; set; }
        public string? Url { get; set; }
        public int State { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
