/*
 * Maps the FreightPricing table, keyed by a string Code, with one nullable decimal price per
 * carrier column.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "FreightPricing")]
    public class FreightPricing
    {
        [Column(IsPrimaryKey = true)]
        public string Code { get; set; }
        public decimal? DHL { get; set; }
        public decimal? Fedex { get; set; }
        public decimal? UPS { get; set; }
        public decimal? TNT { get; set; }
        /// <summary>
        /// The column name contains a hyphen, which is not valid in a C# identifier, so it is
        /// mapped onto the property SF.
        /// </summary>
        [Column("SF-Express")]
        public decimal? SF { get; set; }
    }
}
