/*
 * Pricing input for one product: base quantity and base price, a currency, two exchange rates
 * (base to target and base to CNY) and a PriceGrads list. Every scalar is nullable, so a missing
 * rate or price stays null.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductPricing
    {
        #region NotMapped
        /// <summary>
        /// 基础数量
        /// </summary>
        public int? BaseQty { get; set; }

        /// <summary>
        /// 基础价格
        /// </summary>
        public decimal? BasePrice { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 基础价格转货币汇率
        /// </summary>
        public decimal? BaseToTargetExchangeRate { get; set; }

        /// <summary>
        /// 基础价格转货币汇率
        /// </summary>
        public decimal? BaseToCNYExchangeRate { get; set; }

        /// <summary>
        /// 梯度列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }
        #endregion
    }
}
