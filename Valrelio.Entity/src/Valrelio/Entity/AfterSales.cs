/*
 * Holds one after-sales record as a Chloe-mapped entity: refund and inbound state codes, customer
 * details, currency and fee amounts, and links to order, sales staff and creator. RefundStateName
 * and InboundStateName have only getters and turn the stored int codes into enum descriptions
 * through EnumExtension on every read, so they always follow RefundState and InboundState.
 * Properties marked NotMapped, such as the display names, are not stored and stay empty unless the
 * caller fills them. A later group of fields covers ground similar to earlier ones (State and
 * Status, CreatorId and CreatorID, OrderId and SalesOrderID), and nothing in the class copies
 * values between them.
 */
using Valrelio.Entity.Enums;
using TALVARIO.Util;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 售后单
    /// </summary>
    public class AfterSales
    {
        /// <summary>
        /// Id
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.Empty;
        /// <summary>
        /// 编号
        /// </summary>
        public string No { get; set; } = string.Empty;
        /// <summary>
        /// 状态
        /// </summary>
        public int State { get; set; } = 0;
        /// <summary>
        /// 退款状态
        /// </summary>
        public int RefundState { get; set; } = 1;
        /// <summary>
        /// 退款状态名称
        /// </summary>
        public string RefundStateName { get => EnumExtension.IntToEnum<AfterSalesRefundStateEnum>(RefundState).Description(); }
        /// <summary>
        /// 入库状态
        /// </summary>
        public int InboundState { get; set; } = 1;
        /// <summary>
        /// 入库状态名称
        /// </summary>
        public string InboundStateName { get => EnumExtension.IntToEnum<AfterSalesInboundStateEnum>(InboundState).Description(); }
        /// <summary>
        /// 类型
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string TypeName { get; set; } = string.Empty;
        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// 责任单位
        /// </summary>
        public string Responsibility { get; set; } = string.Empty;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string CompanyName { get; set; } = string.Empty;
        /// <summary>
        /// 客户分类
        /// </summary>
        public string CompanyCategory { get; set; } = string.Empty;
        /// <summary>
        /// 客户分类名称
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CompanyCategoryName { get; set; } = string.Empty;
        /// <summary>
        /// 客户等级
        /// </summary>
        public string CustomerLevel { get; set; } = string.Empty;
        /// <summary>
        /// 客户等级
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CustomerLevelName { get; set; } = string.Empty;
        /// <summary>
        /// 客户id
        /// </summary>
        public Guid? CompanyId { get; set; }
        /// <summary>
        /// 价格币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;
        /// <summary>
        /// 汇率
        /// </summary>
        public decimal ExchangeRate { get; set; }
        /// <summary>
        /// 运费（RMB）
        /// </summary>
        public decimal Freight { get; set; }
        /// <summary>
        /// 测试费（RMB）
        /// </summary>
        public decimal TestingFee { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 退货处理费
        /// </summary>
        public decimal HandlingFee { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 合计数量
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// 销售
        /// </summary>
        public Guid? SalesId { get; set; } = Guid.Empty;
        /// <summary>
        /// 销售
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string SalesName { get; set; } = string.Empty;
        /// <summary>
        /// 创建人id
        /// </summary>
        public Guid? CreatorId { get; set; } = Guid.Empty;
        /// <summary>
        /// 创建人
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// A plain stored amount; no member here derives it or subtracts it from TotalAmount or
        /// RefundAmount.
        /// </summary>
        public decimal DeductionAmount { get; set; }
        /// <summary>
        /// Only this numeric reason key is stored, since the RefundReason text below is NotMapped
        /// and stays empty unless it is set after loading.
        /// </summary>
        public int? RefundReasonId { get; set; }
        [Chloe.Annotations.NotMapped]
        public string RefundReason { get; set; } = string.Empty;
        /// <summary>
        /// Unlike No and the other strings above, the strings in this group have no initializer, so
        /// they start as null rather than empty.
        /// </summary>
        public string AsNo { get; set; }
        public Guid? SalesOrderID { get; set; }
        public string SalesOrderNo { get; set; }
        public Guid? CustomerID { get; set; }
        public Guid? SalerID { get; set; }
        /// <summary>
        /// These four int codes get no enum conversion here and default to 0 when not set.
        /// </summary>
        public int SourceChannel { get; set; }
        public int Status { get; set; }
        public int SaleAbnormalType { get; set; }
        public int StockDisposition { get; set; }
        public string AppealReason { get; set; }
        public Guid? WarehouseID { get; set; }
        public string WarehouseName { get; set; }
        /// <summary>
        /// A distinct C# property from CreatorId above, differing only in letter case; neither is
        /// set from the other.
        /// </summary>
        public Guid? CreatorID { get; set; }
        /// <summary>
        /// Stored independently of TotalAmount, whose summary also calls it the refund amount, so
        /// the two can disagree unless the caller keeps them in step.
        /// </summary>
        public decimal RefundAmount { get; set; }
        public decimal ChargebackAmount { get; set; }
        /// <summary>
        /// These totals are stored values; the class sums no lines and does not tie them to Amount
        /// or Freight.
        /// </summary>
        public decimal TotalProductAmount { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal TotalFreightAmount { get; set; }
        /// <summary>
        /// Kept as single plain strings; the class imposes no format on them.
        /// </summary>
        public string ReturnApprovers { get; set; }
        public string ReturnCarbonCopyUsers { get; set; }
    }
}
