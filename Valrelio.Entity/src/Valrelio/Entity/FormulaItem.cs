/*
 * One quantity-and-rate pair; both are nullable, so absent values stay null rather than zero.
 */
namespace Valrelio.Entity
{
    public class FormulaItem
    {
        /// <summary>
        /// 数量
        /// </summary>
        public int? Qty { get; set; }

        /// <summary>
        /// 倍率
        /// </summary>
        public decimal? Rate { get; set; }
    }
}
