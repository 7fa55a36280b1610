/*
 * ModuleProduct with a picture URL and display pricing: PriceGrads quantity breaks, a nullable
 * consignment quantity and a currency.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ModuleProductEx : ModuleProduct
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string PicUrl { get; set; }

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
