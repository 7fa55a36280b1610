using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 订单录入汇率参数
    /// </summary>
    public class OrderExchangeRateDto
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid OrderId { get; set; }

        /// <summary>
        /// 汇率
        /// </summary>
        public decimal ExchangeRate { get; set; }
    }
}
