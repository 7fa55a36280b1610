using Chloe.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 销售订单表
    /// </summary>
    [Table(Name = "SalesOrder")]
    public class SalesOrder
    {
        [Column(IsPrimaryKey = true)]
        public Guid? OrderID { get; set; }

        public string OrderNo { get; set; }
        public DateTime OrderDate { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int? OrderSource { get; set; }
        /// <summary>
        /// 公司ID
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 联系人ID
        /// </summary>
        public Guid? ContactID { get; set; }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public string ContactName { get; set; }
        /// <summary>
        /// 销售ID
        /// </summary>
        public Guid? SalerID { get; set; }
        /// <summary>
        /// 地址ID
        /// </summary>
        public Guid? ShipAddressID { get; set; }
        /// <summary>
        /// 账单地址ID
        /// </summary>
        public Guid? BillingAddressID { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public string PaymentMethod { get; set; }
        /// <summary>
        /// 快递方式
        /// </summary>
        public string ShipmentMethod { get; set; }

        public bool? UseAccount { get; set; }
        /// <summary>
        /// 快递账号
        /// </summary>
        public string ExpressAccount { get; set; }
        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNo { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal? Freight { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal? HandlingCharge { get; set; }
        /// <summary>
        /// 已付手续费
        /// </summary>
        [NotMapped]
        public decimal PaidHandlingCharge { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 订单汇率
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        /// <summary>
        /// 人民币汇率
        /// </summary>
        public decimal? CNYExchangeRate { get; set; }
        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal? GoodsAmount { get; set; }
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// 优惠券号码
        /// </summary>
        public string CouponCode { get; set; }
        /// <summary>
        /// 折扣金额
        /// </summary>
        public decimal? Allowance { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal? TotalAmount { get; set; }
        /// <summary>
        /// 已付金额
        /// </summary>
        public decimal? PaidAmount { get; set; }
        /// <summary>
        /// 已退款金额
        /// </summary>
        public decimal? RefundAmount { get; set; }

        /// <summary>
        /// 客户备注
        /// </summary>
        public string CRemark { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 取消原因
        /// </summary>
        public string CancelReason { get; set; } = "";

        /// <summary>
        /// 取消主观原因
        /// </summary>
        public string CancelWilfulness { get; set; } = "";

        /// <summary>
        /// 退款原因
        /// </summary>
        public string RefundReason { get; set; } = "";

        /// <summary>
        /// 退款主观原因
        /// </summary>
        public string RefundWilfulness { get; set; } = "";

        /// <summary>
        /// 明细行数
        /// </summary>
        public int? DetailCount { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderStatus { get; set; }

        public Guid? CreatorID { get; set; }
        public string CreateAccount { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 下单IP
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// 是否接受信用卡
        /// </summary>
        public bool? AcceptCreditCard { get; set; }
        /// <summary>
        /// 是否接受PayPal
        /// </summary>
        public bool? AcceptPayPal { get; set; }

        /// <summary>
        /// 快递附件文件路径
        /// </summary>
        public string DeliveryAttachUrl { get; set; }
        /// <summary>
        /// ERPCRM订单ID
        /// </summary>
        public int? ErpID { get; set; }
        /// <summary>
        /// 注册来源
        /// </summary>
        public int? RegSite { get; set; }
        /// <summary>
        /// 订单工厂公司ID
        /// </summary>
        public Guid? OCompanyID { get; set; }
        /// <summary>
        /// 订单工厂 
        /// </summary>
        public string OCompanyName { get; set; }
        /// <summary>
        /// 是否转入认的款项
        /// </summary>
        public bool IsTransfer { get; set; }

        /// <summary>
        /// 付款状态（OrderPaymentStatusEnum）
        /// </summary>
        public int? PaymentStatus { get; set; }
        /// <summary>
        /// 跟进状态（SalesOrderFollowEnum）
        /// </summary>
        public int FollowState { get; set; }
        /// <summary>
        /// 售后状态（AfterSalesStateEnum）
        /// </summary>
        public int? AfterSalesState { get; set; }
        /// <summary>
        /// 订单归属（OrderBelongEnum）
        /// </summary>
        public int? Belong { get; set; }
        public int? CancelReasonId { get; set; }
        public int? RefundReasonId { get; set; }
        /// <summary>
        /// 来源单号
        /// </summary>
        public string SourceOrderNo { get; set; }
        public Guid? CustomerID { get; set; }
        public Guid? WarehouseID { get; set; }
        /// <summary>
        /// 付款类型 1 线上
        /// </summary>
        public int? PaymentType { get; set; }
        /// <summary>
        /// 订单内部状态（OrderStateEnum / SalesOrderStateEnum）
        /// </summary>
        public int State { get; set; }
    }

    /// <summary>
    /// 销售订单明细表
    /// </summary>
    [Table(Name = "SalesOrderLine")]
    public class SalesOrderLine
    {
        [Column(IsPrimaryKey = true)]
        public Guid? OrderLineID { get; set; }
        /// <summary>
        /// 销售订单ID
        /// </summary>
        public Guid? OrderID { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        public int? SerialNo { get; set; }
        public int? ProductID { get; set; }

        public string PicUrl { get; set; }
        [Required(ErrorMessage = "产品明细数据不能为空")]
        public string PartNo { get; set; }
        public string MFG { get; set; }
        /// <summary>
        /// 生成日期
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; }
        /// <summary>
        /// 成交价
        /// </summary>
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 客户型号
        /// </summary>
        public string Remark { get; set; }

        public Guid? CreatorID { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateTime { get; set; }

        public int? ErpID { get; set; }

        /// <summary>
        /// 行号（商城明细编号）
        /// </summary>
        public string UID { get; set; }
        public string ItemCode { get; set; }
        public int InboundQty { get; set; }
        public int OutboundQty { get; set; }
        public int AvailableQty { get; set; }
        public int NoticeQty { get; set; }
        public int? CancelReasonId { get; set; }
        public int ReturnQty { get; set; }
        /// <summary>
        /// 是否平台库存
        /// </summary>
        public bool IsPlatformStock { get; set; }
        /// <summary>
        /// 可用库存批次
        /// </summary>
        [NotMapped]
        public List<WarehouseStock> WarehouseSpots { get; set; }
    }

    public class ExpressEx
    {
        public string ExpressName { get; set; }
        public decimal? BaseFee { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsDefault { get; set; }
    }
}
