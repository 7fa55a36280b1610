using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// OrderRefundDto
    /// </summary>
    [Serializable]
    public class OrderRefundDto
    {
        /// <summary>
        /// Guid 订单ID
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        /// <summary>
        /// 退款原因
        /// </summary>
        public string RefundReason { get; set; } = "";
        /// <summary>
        /// 是否取消，只能传退款，传其他的返回错误
        /// </summary>
        public string Wilfulness { get; set; } = "";
    }
}
