/*
 * Pairs a decimal Price with an integer Qty. Neither is nullable, so unset values read as zero.
 */
namespace Valrelio.Entity
{
    public class PricingModel
    {
        /// <summary>
        /// Price
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public int Qty { get; set; }
    }
}
