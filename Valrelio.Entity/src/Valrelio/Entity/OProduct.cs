/*
 * Maps the OProduct table. Each row holds a product's distributor URL, manufacturer, part number,
 * SKU, stock quantity, description and flags. Prices are stored as five pairs of a price break and
 * a USD price.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// Octopart产品数据表
    /// </summary>
    [Table("OProduct")]
    public class OProduct
    {
        [Column(IsPrimaryKey = true)]
        public int? productId { get; set; }
        /// <summary>
        /// This column name, like the price columns below, contains hyphens, so Column gives the
        /// stored name and the property drops them.
        /// </summary>
        [Column("distributor-url")]
        public string distributorurl { get; set; }
        public string manufacturer { get; set; }
        public string mpn { get; set; }
        public string sku { get; set; }
        public int? quantity { get; set; }
        /// <summary>
        /// Break N is stored next to price N; the five pairs are separate nullable columns rather
        /// than a collection.
        /// </summary>
        [Column("price-break-1")]
        public int? pricebreak1 { get; set; }
        [Column("price-usd-1")]
        public decimal? priceusd1 { get; set; }
        [Column("price-break-2")]
        public int? pricebreak2 { get; set; }
        [Column("price-usd-2")]
        public decimal? priceusd2 { get; set; }
        [Column("price-break-3")]
        public int? pricebreak3 { get; set; }
        [Column("price-usd-3")]
        public decimal? priceusd3 { get; set; }
        [Column("price-break-4")]
        public int? pricebreak4 { get; set; }
        [Column("price-usd-4")]
        public decimal? priceusd4 { get; set; }
        [Column("price-break-5")]
        public int? pricebreak5 { get; set; }
        [Column("price-usd-5")]
        public decimal? priceusd5 { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Three independent nullable flags, so a product can be marked as present in any
        /// combination of them.
        /// </summary>
        public bool? InOctopart { get; set; }
        public bool? InOemstrade { get; set; }
        public bool? InDigipart { get; set; }
        public bool? IsEnabled { get; set; }
    }
}
