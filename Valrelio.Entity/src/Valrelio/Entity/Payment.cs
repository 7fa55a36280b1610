using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 支付结果
    /// </summary>
    public class PaymentResult
    {
        /// <summary>
        /// 操作标记
        /// </summary>
        public int ActionTag { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 关联ID
        /// </summary>
        public string CorrelationID { get; set; }

        /// <summary>
        /// 交易ID
        /// </summary>
        public string TransactionID { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 交易额
        /// </summary>
        public string PaymentAmount { get; set; }

        /// <summary>
        /// 交易状态
        /// </summary>
        public string PaymentStatus { get; set; }

        /// <summary>
        /// 交易方式
        /// </summary>
        public string PaymentType { get; set; }

        /// <summary>
        /// 支付日期
        /// </summary>
        public string PaymentDate { get; set; }

        /// <summary>
        /// 错误集合
        /// </summary>
        public List<ErrorMsg> Errors { get; set; }
    }

    /// <summary>
    /// 错误信息
    /// </summary>
    public class ErrorMsg
    {
        /// <summary>
        /// 错误简洁信息
        /// </summary>
        public string ShortMessage { get; set; }

        /// <summary>
        /// 错误详细消息
        /// </summary>
        public string LongMessage { get; set; }

        /// <summary>
        /// 错误编码
        /// </summary>
        public string ErrorCode { get; set; }
    }
}
