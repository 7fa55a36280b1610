using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 促销产品入参
    /// </summary>
    public class PromotionProductListInputDto
    {
        /// <summary>
        /// 列表
        /// </summary>
        public List<ProductInputDto> ProductList { get; set; }

        /// <summary>
        /// 促销Id
        /// </summary>
        public int PID { get; set; }

        /// <summary>
        /// 地区ID
        /// </summary>
        public List<int?> DIDs { get; set; }

        /// <summary>
        /// 货币类型-0-USDT 1-折扣，USDT时DIDs传*
        /// </summary>
        public int? ActivityType { get; set; }

        /// <summary>
        /// 写入时为前端的促销价格
        /// </summary>
        public decimal? Deduction { get; set; }
    }

}
