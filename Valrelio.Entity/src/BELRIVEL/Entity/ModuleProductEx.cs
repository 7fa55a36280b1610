/*
 * Module product extended with a picture URL, price-break list, mall quantity and currency; all of
 * these stay null unless set.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ModuleProductEx : ModuleProduct
    {
        public string PicUrl { get; set; }
        /// <summary>
        /// 阶梯价格列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        public int? MallQty { get; set; }
        public string Currency { get; set; }
    }
}
