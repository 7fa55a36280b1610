namespace Valrelio.Entity
{
    /// <summary>
    /// Quote-request line; TargetPrice is a wished price, not an agreed one, and LeadTime is free
    /// text rather than a number of days.
    /// </summary>
    public class OrderItem
    {
        /// <summary>
        /// Outside item Id, echoed back as RfqResponseItem.MallRfqItemId to link quote lines to
        /// internal BomItem Ids.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 厂商
        /// </summary>
        public string Manufacturer { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 交货周期
        /// </summary>
        public string LeadTime { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 期望价格
        /// </summary>
        public decimal? TargetPrice { get; set; }
    }
}
