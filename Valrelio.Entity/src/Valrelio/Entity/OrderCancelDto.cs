using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// OrderCancelDto
    /// </summary>
    [Serializable]
    public class OrderCancelDto
    {
        /// <summary>
        /// Guid 订单ID
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        /// <summary>
        /// 取消原因
        /// </summary>
        public string CancelReason { get; set; } = "";
        /// <summary>
        /// 是否取消，只能传取消，传其他的返回错误
        /// </summary>
        public string Wilfulness { get; set; } = "";

        public Guid? ID { get; set; }
        public int? CancelReasonId { get; set; }
        public int IsPassFlow { get; set; }
    }

}
