using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 修改订单状态
    /// </summary>
    public class OrderFollowStateDto
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid OrderID { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public SalesOrderFollowEnum State { get; set; }
    }
}
