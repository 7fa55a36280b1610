/*
 * Pricing for one product: base quantity and price, currency, two exchange rates and its list of
 * price breaks.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ProductPricing
    {
        public int? BaseQty { get; set; }
        public decimal? BasePrice { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// 相对基础货币汇率，即选择币种为目标币种时的汇率，二次货币为CNY且存在二次货币配置
        /// </summary>
        /// <value></value>
        public decimal? BaseToTargetExchangeRate { get; set; }
        /// <summary>
        /// 二次货币为CNY且存在二次货币配置，此处显示相对于CNY的汇率
        /// </summary>
        /// <value></value>
        public decimal? BaseToCNYExchangeRate { get; set; }
        /// <summary>
        /// Has no initializer, unlike ProductEx, so check for null before adding breaks.
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }
    }
}
