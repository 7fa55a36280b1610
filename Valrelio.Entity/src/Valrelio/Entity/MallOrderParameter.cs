using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Carries one incoming shop order; every member is nullable or a reference, so absence arrives
    /// as null and any check on required fields is left to the consumer.
    /// </summary>
    public class MallOrderParameter
    {
        /// <summary>
        /// 外部订单Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string No { get; set; }
        /// <summary>
        /// RFQ订单id
        /// </summary>
        public string MallRfqOrderId { get; set; }
        #region 以用客户信息不传CustomerCode(traceptopcode)
        /// <summary>
        /// 如果已有用户，使用用户ID，不传使用ENTITYCODE替代创建普通用户
        /// </summary>
        public int? CustomerId { get; set; }
        /// <summary>
        /// 商城客户id
        /// </summary>
        public string MallCompanyId { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactNumber { get; set; }
        /// <summary>
        /// 公司邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }
        #endregion
        /// <summary>
        /// Uncommented fields: SalerName and both addresses may be null, and BillAddress and
        /// ShipAddress are separate ContactAddress instances, so neither stands in for the other.
        /// </summary>
        public string SalerName { get; set; }
        public ContactAddress BillAddress { get; set; }
        public ContactAddress ShipAddress { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal? FreightFee { get; set; }
        /// <summary>
        /// 服务费
        /// </summary>
        public decimal? ServiceFee { get; set; }
        /// <summary>
        /// 订单折扣
        /// </summary>
        public decimal? Discount { get; set; }
        /// <summary>
        /// 物流账户
        /// </summary>
        public string FreightSettleAccount { get; set; }
        /// <summary>
        /// 物流公司
        /// </summary>
        public string FreightCompany { get; set; }
        /// <summary>
        /// 运费支付类型 (记入ERP-SaleOrder的FreightSettleMethod)
        /// </summary>
        public int? FreightSettleMethod { get; set; }
        /// <summary>
        /// 订单备注
        /// </summary>
        public string MallRemark { get; set; }
        /// <summary>
        /// 租户Code
        /// </summary>
        public string TenantCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 商城名称
        /// </summary>
        public string SourceMall { get; set; }
        /// <summary>
        /// Each entry carries its own Id, which the reply echoes back as MallOrderItemId; null or
        /// duplicate item Ids would leave the reply ambiguous.
        /// </summary>
        public List<MallOrderParameterItem> Items { get; set; }
        /// <summary>
        /// 渠道来源：developer、self、third
        /// </summary>
        public string ChannelSource { get; set; }
        /// <summary>
        /// 订单类型:传入传出非同一公司 slave 传出同公司 contribute 传入主体同一公司 supplement
        /// </summary>
        public string ChannelType { get; set; }
    }
    /// <summary>
    /// Shared by order and push payloads; the summaries describe a freight carrier, though here it
    /// fills bill and ship address slots.
    /// </summary>
    public class ContactAddress
    {
        /// <summary>
        /// 配送物流公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 配送物流公司地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 配送物流公司联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 配送物流公司联系人电话
        /// </summary>
        public string Phone { get; set; }
    }
}
