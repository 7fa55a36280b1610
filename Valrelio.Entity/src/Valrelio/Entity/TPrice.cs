/*
 * Maps the TPrice table: a row ID, a product ID, a quantity and five USD prices.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 二手价格转储表
    /// </summary>
    [Table("TPrice")]
    public class TPrice
    {
        /// <summary>
        /// The key is ID, not ProductID, so nothing in this class stops several rows from sharing
        /// one ProductID.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? ID { get; set; }
        public int? ProductID { get; set; }
        public int? Qty { get; set; }
        public decimal? PriceUSD1 { get; set; }
        public decimal? PriceUSD2 { get; set; }
        public decimal? PriceUSD3 { get; set; }
        public decimal? PriceUSD4 { get; set; }
        public decimal? PriceUSD5 { get; set; }
    }
}
