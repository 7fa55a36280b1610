using System.Collections.Generic;
using Chloe.Annotations;
using TALVARIO.Util;

namespace Valrelio.Entity
{
    /// <summary>
    /// 付款单模型
    /// </summary>
    public class PaymentModel
    {
        /// <summary>
        ///总计付款单金额
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        ///总计付款单账户金额
        /// </summary>
        public decimal TotalActualAmount { get; set; }

        /// <summary>
        ///总计运费
        /// </summary>
        public decimal TotalFreight { get; set; }

        /// <summary>
        ///总计手续费
        /// </summary>
        public decimal TotalHandlingCharge { get; set; }

        /// <summary>
        /// 付款明细记录集合
        /// </summary>
        [EntityChangeTrackingItem("产品明细", (EnumSubItemSort)2, typeof(Payments))]
        public List<Payments> PaymentsList { get; set; } = new List<Payments>();
    }
}
