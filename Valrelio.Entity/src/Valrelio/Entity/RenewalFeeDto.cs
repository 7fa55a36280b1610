using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 更新销售单费用输入模型
    /// </summary>
    public class RenewalFeeDto
    {

        /// <summary>
        /// 销售单Id
        /// </summary>
        public Guid PaymentID { get; set; }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Freight { get; set; }

        /// <summary>
        /// 手续费
        /// </summary>
        public decimal? HandlingCharge { get; set; }
    }
}
