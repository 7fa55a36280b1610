/*
 * CustomProduct with its category name and display pricing: PriceGrads quantity breaks, a nullable
 * consignment quantity (MallQty) and a currency.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CustomProductEx : CustomProduct
    {
        /// <summary>
        /// 类目名称
        /// </summary>
        public string CategoryName { get; set; }

        #region  价格相关
        /// <summary>
        /// 梯度列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        /// <summary>
        /// 寄售数量
        /// </summary>
        public int? MallQty { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        #endregion
    }
}
