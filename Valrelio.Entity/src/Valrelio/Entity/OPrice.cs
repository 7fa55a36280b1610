/*
 * Maps the OPrice table: quantity and five USD price columns for each product.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// Octopart价格表
    /// </summary>
    [Table("OPrice")]
    public class OPrice
    {
        [Column(IsPrimaryKey = true)]
        public int? productId { get; set; }
        public int? quantity { get; set; }
        /// <summary>
        /// The database column names contain hyphens, so each price column is mapped onto a
        /// property without them.
        /// </summary>
        [Column("price-usd-1")]
        public decimal? priceusd1 { get; set; }
        [Column("price-usd-2")]
        public decimal? priceusd2 { get; set; }
        [Column("price-usd-3")]
        public decimal? priceusd3 { get; set; }
        [Column("price-usd-4")]
        public decimal? priceusd4 { get; set; }
        [Column("price-usd-5")]
        public decimal? priceusd5 { get; set; }
    }
}
