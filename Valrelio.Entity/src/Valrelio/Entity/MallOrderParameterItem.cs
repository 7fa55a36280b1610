namespace Valrelio.Entity
{
    /// <summary>
    /// One line of an incoming order; Quantity, Price and Discount are all nullable decimals or
    /// ints, so a missing value is null rather than zero.
    /// </summary>
    public class MallOrderParameterItem
    {
        /// <summary>
        /// 外部订单详情Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// RFQ订单详情id
        /// </summary>
        public string MallRfqOrderItemId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 厂商
        /// </summary>
        public string Mfg { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 采购价格
        /// </summary>
        public decimal? Price { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? Discount { get; set; }
    }
}
