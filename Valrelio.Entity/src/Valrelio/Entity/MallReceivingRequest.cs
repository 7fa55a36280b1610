namespace Valrelio.Entity
{
    /// <summary>
    /// Payment receipt for an order; ServiceFee and OrderAmount are separate nullable fields, so
    /// whether the fee is inside the amount is not fixed here.
    /// </summary>
    public class MallReceivingRequest
    {
        /// <summary>
        /// 冗余订单(BomID)
        /// </summary>
        public int? OrderId { get; set; }
        /// <summary>
        /// 收款渠道
        /// </summary>
        public int? PaymentChannel { get; set; }
        /// <summary>
        /// 收款方式
        /// </summary>
        public int? PaymentMethod { get; set; }
        /// <summary>
        /// 收款账户
        /// </summary>
        public string PaymentAccount { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal? ServiceFee { get; set; }
        /// <summary>
        /// 收款金额
        /// </summary>
        public decimal? OrderAmount { get; set; }
    }
}
