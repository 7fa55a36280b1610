/*
 * Describes an inquiry sent to the ERP and its reply. The request nests customer details and item
 * lines, and the reply maps each mall RFQ id and item id to the ERP's int? BOM ids.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// Erp询价单入参对象
    /// </summary>
    public class RfqParameter
    {
        public string Id { get; set; }

        public string No { get; set; }

        public string Currency { get; set; }

        public string TenantCode { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Customer details travel as a nested ErpCustomerInfo, which is null unless assigned.
        /// </summary>
        public ErpCustomerInfo ErpCustomerInfo { get; set; }

        public DateTime? CreateTime { get; set; }

        public List<OrderItem> Items { get; set; }

        public string SourceMall { get; set; }

        public string ChannelSource { get; set; }
        public string ChannelType { get; set; }
    }

    /// <summary>
    /// Erp询价单入参对象 > 询价单明细
    /// </summary>
    public class OrderItem
    {
        public string Id { get; set; }

        public string PartNo { get; set; }

        public string Manufacturer { get; set; }

        public string Package { get; set; }

        public string DateCode { get; set; }

        public string LeadTime { get; set; }

        /// <summary>
        /// Quantity and TargetPrice are nullable, so an item may omit them.
        /// </summary>
        public int? Quantity { get; set; }

        public decimal? TargetPrice { get; set; }
    }

    /// <summary>
    /// Erp接收商城询价单返回值
    /// </summary>
    public class RfqResponse
    {
        /// <summary>
        /// BomId answers the whole RFQ identified by MallRfqId; each RfqResponseItem pairs one line
        /// the same way.
        /// </summary>
        public int? BomId { get; set; }

        public string MallRfqId { get; set; }

        public List<RfqResponseItem> Items { get; set; }
    }

    /// <summary>
    /// Erp接收商城询价单返回值 - 报价单明细
    /// </summary>
    public class RfqResponseItem
    {
        public int? BomItemId { get; set; }

        public string MallRfqItemId { get; set; }
    }
}
