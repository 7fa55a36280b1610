/*
 * After-sales, audit and finance-application states. The after-sales numbers keep the orders
 * the services compare against: State above Cancelled means not cancelled, InboundState above
 * UnStored means something came in, above Arrived means it was put into stock.
 */
using System.ComponentModel;

namespace Valrelio.Entity
{
    /// <summary>
    /// 售后状态（售后单和订单共用）
    /// </summary>
    public enum AfterSalesStateEnum
    {
        /// <summary>
        /// Cancelled is 0, so an unset AfterSalesStateEnum field or default(AfterSalesStateEnum)
        /// reads as Cancelled, not as Not_After_Sales.
        /// </summary>
        [Description("已取消")]
        Cancelled = 0,

        [Description("无售后")]
        Not_After_Sales = 1,

        [Description("待审核")]
        Unaudited = 2,

        [Description("审核中")]
        Under_Review = 3,

        [Description("审核驳回")]
        AuditFailed = 4,

        /// <summary>
        /// WaitOutbound (5) and InAfterSales (6) sit between the audit values and Complete, so a
        /// check such as State &gt; AuditFailed takes in 5, 6 and 7.
        /// </summary>
        [Description("待出库")]
        WaitOutbound = 5,

        [Description("售后中")]
        InAfterSales = 6,

        [Description("已完成")]
        Complete = 7
    }

    /// <summary>
    /// 售后退款状态
    /// </summary>
    public enum AfterSalesRefundStateEnum
    {
        /// <summary>
        /// UnRefund is 0, the value an unset refund state holds.
        /// </summary>
        [Description("未退款")]
        UnRefund = 0,

        [Description("退款中")]
        Refunding = 1,

        [Description("部分退款")]
        部分退款 = 2,

        [Description("退款完成")]
        Finish = 3,

        /// <summary>
        /// RefundFailure is 4, numerically above Finish (3), so a "greater than" check on this enum
        /// does not follow refund progress.
        /// </summary>
        [Description("退款失败")]
        RefundFailure = 4
    }

    /// <summary>
    /// 售后入库状态
    /// </summary>
    public enum AfterSalesInboundStateEnum
    {
        /// <summary>
        /// StoreUnRequired is 0 and so the default; it sits below UnStored, so it never counts as
        /// goods having come in.
        /// </summary>
        [Description("无需入库")]
        StoreUnRequired = 0,

        [Description("未入库")]
        UnStored = 1,

        [Description("已到货")]
        Arrived = 2,

        [Description("部分入库")]
        Partial = 3,

        [Description("全部入库")]
        Full = 4
    }

    /// <summary>
    /// 售后类型
    /// </summary>
    public enum AfterSalesTypeEnum
    {
        /// <summary>
        /// No member has the value 0, so default(AfterSalesTypeEnum) names no member.
        /// </summary>
        [Description("退货")]
        ReturnGoods = 1,

        [Description("退款")]
        RefundGoods = 2,

        [Description("退货退款")]
        ReturnRefund = 3
    }

    public enum AfterSalesTimeTypeEnum
    {
        ApplyDate = 1,

        CompleteDate = 2
    }

    public enum AfterSaleConfigEnum
    {
        已发货 = 1
    }

    public enum AfterSaleSStatusEnum
    {
        申请售后 = 1,

        流程结束 = 2
    }

    public enum StockDispositionEnum
    {
        补发新品 = 1
    }

    public enum SaleAbnormalTypeEnum
    {
        其他 = 1
    }

    /// <summary>
    /// 审核状态
    /// </summary>
    public enum AuditStateEnum
    {
        /// <summary>
        /// 待处理 is 0, so a new AuditDto, whose State is not nullable, starts in this state.
        /// </summary>
        待处理 = 0,

        审核通过 = 1,

        审核驳回 = 2,

        /// <summary>
        /// Processed is 3, after the two decision values 1 and 2.
        /// </summary>
        Processed = 3
    }

    /// <summary>
    /// 审核类型
    /// </summary>
    public enum AuditTypeEnum
    {
        [Description("售后")]
        AfterSale = 1,

        [Description("售后取消")]
        AfterSalesCancel = 2
    }

    /// <summary>
    /// AuditType is a separate enum from AuditTypeEnum; both define the value 1 under different
    /// names.
    /// </summary>
    public enum AuditType
    {
        ReturnExamine = 1
    }

    /// <summary>
    /// EntityStatus and EntityStatusEnum are separate enums that both use 1, for different members.
    /// </summary>
    public enum EntityStatus
    {
        AfterSaleApply = 1,

        AfterSales = 2
    }

    public enum EntityStatusEnum
    {
        已启用 = 1
    }

    public enum EnterWarehouseFlowStateEnum
    {
        Reject = 2
    }

    public enum DictLineCodeEnum
    {
        OrderRefundReason = 1
    }
}
