/*
 * Declares the request and response shapes exchanged with the ERP. These are customer data with a
 * contact list, order requests with line items and two addresses, order and receipt requests
 * pushed from the mall, and the responses that map mall ids onto ERP ids. The classes hold data
 * only; nothing here validates or fills a value. Mall-side ids are strings while ERP-side ids are
 * nullable ints, so the response types pair one of each at order and item level. Every list
 * property starts null until assigned.
 */
using System;
using ValidationException = TALVARIO.Util.InvalidInputException;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 客户信息
    /// </summary>
    public class MallCustomParamter
    {
        public string TenantCode { get; set; }

        public string CompanyId { get; set; }

        public string CompanyName { get; set; }

        public string Country { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// The ERP customer id as an int?, beside the mall's string CompanyId; it is null when no
        /// ERP id is set.
        /// </summary>
        public int? ErpCompanyId { get; set; }

        public string Comment { get; set; }

        public string SalerName { get; set; }

        public string Phone { get; set; }

        public DateTime? CreateTime { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// Holds one MallContact per contact person; it is not initialized, so it is null until
        /// assigned.
        /// </summary>
        public List<MallContact> Items { get; set; }
    }

    /// <summary>
    /// 客户联系人信息
    /// </summary>
    public class MallContact
    {
        public string Contacts { get; set; }

        public string Email { get; set; }

        public string Telephone { get; set; }

        public string SalerName { get; set; }

        public string QQ { get; set; }

        public string Skype { get; set; }

        public string Other { get; set; }

        public string Wechat { get; set; }

        public DateTime? CreateTime { get; set; }

        public string Position { get; set; }
    }

    /// <summary>
    /// Erp订单入参对象
    /// </summary>
    public class MallOrderParameter
    {
        public string Id { get; set; }

        public string No { get; set; }

        public string MallRfqOrderId { get; set; }

        /// <summary>
        /// The ERP-side customer id as an int?, while MallCompanyId keeps the mall's string id.
        /// </summary>
        public int? CustomerId { get; set; }

        public string MallCompanyId { get; set; }

        public string CompanyName { get; set; }

        public string Contact { get; set; }

        public string ContactNumber { get; set; }

        public string Email { get; set; }

        public string Country { get; set; }

        public string SalerName { get; set; }

        /// <summary>
        /// The billing and shipping addresses share the ContactAddress type, so both take the same
        /// fields.
        /// </summary>
        public ContactAddress BillAddress { get; set; }

        public ContactAddress ShipAddress { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// ExchangeRate and the fee and discount amounts are decimal?, so an absent value stays
        /// null instead of zero.
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        public decimal? FreightFee { get; set; }

        public decimal? ServiceFee { get; set; }

        public decimal? Discount { get; set; }

        public string FreightSettleAccount { get; set; }

        public string FreightCompany { get; set; }

        /// <summary>
        /// A numeric code held as an int?, unlike the string freight company and account beside it.
        /// </summary>
        public int? FreightSettleMethod { get; set; }

        public string MallRemark { get; set; }

        public string TenantCode { get; set; }
        //商城订单创建时间
        public DateTime? CreateTime { get; set; }

        public string SourceMall { get; set; }

        /// <summary>
        /// Holds the order lines; each MallOrderParameterItem carries its own quantity, price and
        /// discount.
        /// </summary>
        public List<MallOrderParameterItem> Items { get; set; }

        /// <summary>
        /// Both channel fields are free strings, and the same pair appears on RfqParameter.
        /// </summary>
        public string ChannelSource { get; set; }
        public string ChannelType { get; set; }
    }

    /// <summary>
    /// Erp订单入参对象
    /// </summary>
    public class MallOrderParameterItem
    {
        public string Id { get; set; }

        /// <summary>
        /// The mall-side RFQ order item id, kept as a string next to the item's own Id.
        /// </summary>
        public string MallRfqOrderItemId { get; set; }

        /// <summary>
        /// Quantity is nullable here, unlike Qty on ErpToMallSalesOrderLine, which is a plain int.
        /// </summary>
        public int? Quantity { get; set; }

        public string PartNo { get; set; }

        public string Mfg { get; set; }

        public string DateCode { get; set; }

        public string Package { get; set; }

        public decimal? Price { get; set; }

        public decimal? Discount { get; set; }
    }

    /// <summary>
    /// Erp接收订单返回值
    /// </summary>
    public class MallOrderResponse
    {
        /// <summary>
        /// Pairs the mall's string order id with the ERP's int? order id; Items does the same for
        /// each line.
        /// </summary>
        public string MallOrderId { get; set; }

        public int? OrderId { get; set; }

        public List<MallOrderResponseItem> Items { get; set; }
    }

    /// <summary>
    /// Erp接收订单返回值 - 明细
    /// </summary>
    public class MallOrderResponseItem
    {
        /// <summary>
        /// The mall order line id, matched to the ERP line id below.
        /// </summary>
        public string MallOrderItemId { get; set; }

        public int? OrderItemId { get; set; }
    }

    /// <summary>
    /// 从商城推送订单生成Erp订单对象
    /// </summary>
    public class MallPushErpOrderParamter
    {
        /// <summary>
        /// Erp订单Id
        /// </summary>
        public int? OrderId { get; set; }

        /// <summary>
        /// 支付方式Id
        /// </summary>
        public int? SaleSettleMethod { get; set; }

        /// <summary>
        /// 物流公司
        /// </summary>
        public string FreightCompany {get; set;}

        /// <summary>
        /// 物流账户
        /// </summary>
        public string FreightSettleAccount { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public int? FreightSettleMethod { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 联系方式类型
        /// 电子邮箱 = 1,
        /// 联系电话 = 2
        /// </summary>
        public int? ContactType { get; set; }

        /// <summary>
        /// 联系方式
        /// </summary>
        public string ContactNumber { get; set; }

        /// <summary>
        /// 送货地址
        /// </summary>
        public ContactAddress ShipAddress { get; set; }

        /// <summary>
        /// 发票
        /// </summary>
        public ContactAddress BillAddress { get; set; }

        /// <summary>
        /// 税率
        /// </summary>
        public int? Taxrate { get; set; }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal? FreightFee { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public decimal? ServiceFee { get; set; }

    }

    /// <summary>
    /// Erp收款单请求Erp参数
    /// </summary>
    public class MallReceivingRequest
    {
        /// <summary>
        /// Typed int? like the OrderId returned in MallOrderResponse; the payment channel and
        /// method are numeric codes too.
        /// </summary>
        public int? OrderId { get; set; }

        public int? PaymentChannel { get; set; }

        public int? PaymentMethod { get; set; }

        public string PaymentAccount { get; set; }

        /// <summary>
        /// Both amounts are decimal?, so an omitted value is null rather than zero.
        /// </summary>
        public decimal? ServiceFee { get; set; }

        public decimal? OrderAmount { get; set; }
    }
}
