using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// TransferDto
    /// </summary>
    [Serializable]
    public class TransferDto
    {
        /// <summary>
        /// Guid 订单ID
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        /// <summary>
        /// 0 订单 1 待付款 2 已付款 3 待发货 4 已发货 5 库存货
        /// </summary>
        public int? Source { get; set; }
    }
}
