/*
 * One price break: its quantity, the internal original price (OPrice) and the price shown.
 */
namespace Valrelio.Entity
{
    public class PriceGrads
    {
        /// <summary>
        /// 数量
        /// </summary>
        public int? Qty { get; set; }

        /// <summary>
        /// 原价格（内部）
        /// </summary>
        public decimal? OPrice { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal? Price { get; set; }
    }
}
