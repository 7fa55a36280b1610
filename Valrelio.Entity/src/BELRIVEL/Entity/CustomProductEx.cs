/*
 * Custom product extended with its category name, price-break list, mall quantity and currency;
 * the price-break list stays null unless filled.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class CustomProductEx:CustomProduct
    {
        /// <summary>
        /// 分类名称.
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 阶梯价格列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        public int? MallQty { get; set; }
        public string Currency { get; set; }

    }
}
