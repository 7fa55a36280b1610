using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Incoming quote request; its Id comes back as RfqResponse.MallRfqId, and the internal record
    /// created for it is a Bom with its own numeric BomId.
    /// </summary>
    public class RfqParameter
    {
        /// <summary>
        /// 外部操作id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 外部操作单号
        /// </summary>
        public string No { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 租户
        /// </summary>
        public string TenantCode { get; set; }
        /// <summary>
        /// 外部备注
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 客户信息
        /// </summary>
        public ErpCustomerInfo ErpCustomerInfo { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// Uses OrderItem, not MallOrderParameterItem, so the maker field here is Manufacturer and
        /// the price is a target price.
        /// </summary>
        public List<OrderItem> Items { get; set; }
        /// <summary>
        /// 商城名称
        /// </summary>
        public string SourceMall { get; set; }

        /// <summary>
        /// 渠道来源：developer、self、third
        /// </summary>
        public string ChannelSource { get; set; }
        /// <summary>
        /// 订单类型:传入传出非同一公司 slave 传出同公司 contribute 传入主体同一公司 supplement
        /// </summary>
        public string ChannelType { get; set; }
    }
}
