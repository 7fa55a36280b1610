using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// One export row per online order; the strings default to empty, so blank cells export as
    /// empty text rather than null.
    /// </summary>
    [Serializable]
    public class OnlineOrderExcelModel
    {
        /// <summary>
        /// 年月
        /// </summary>
        public string MonthDate { get; set; } = "";

        /// <summary>
        /// RFQ时间
        /// </summary>
        public DateTime TimeDate { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public string OrderType { get; set; } = "";

        /// <summary>
        /// 是否首单
        /// </summary>
        public string IsFirst { get; set; } = "";

        /// <summary>
        /// 是否作废
        /// </summary>
        public string IsNullify { get; set; } = "";

        /// <summary>
        /// 渠道
        /// </summary>
        public string Channel { get; set; } = "";

        /// <summary>
        /// 客户类别
        /// </summary>
        public string CustomerLevel { get; set; } = "";

        /// <summary>
        /// 是否取消
        /// </summary>
        public string IsCancel { get; set; } = "";

        /// <summary>
        /// 取消原因
        /// </summary>
        public string CancelReason { get; set; } = "";

        /// <summary>
        /// 是否退款
        /// </summary>
        public string IsRefund { get; set; } = "";

        /// <summary>
        /// 退款原因
        /// </summary>
        public string RefundReason { get; set; } = "";

        /// <summary>
        /// 退款备注
        /// </summary>
        public string RefundRemark { get; set; } = "";
    }
}
