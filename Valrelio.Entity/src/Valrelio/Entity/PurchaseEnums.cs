/*
 * Purchase, quote, supplier and sequence kinds named by the procurement and warehouse services.
 * Quote lines are ordered so that "at most 采购已报价" means not yet confirmed or closed.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 采购报价单状态
    /// </summary>
    public enum PurchaseQuoteStateEnum
    {
        Submit = 0,

        Assign = 1,

        进行中 = 2,

        部分报价 = 3,

        Quoted = 4,

        已确认 = 5,

        Cancelled = 6
    }

    /// <summary>
    /// 采购报价明细状态
    /// </summary>
    public enum PurchaseQuoteBomStateEnum
    {
        报价通知 = 0,

        待报价 = 1,

        采购未报价 = 2,

        采购已报价 = 3,

        供应商报价 = 4,

        代采购报价 = 5,

        已确认 = 6,

        取消报价 = 7,

        驳回询价 = 8,

        已关闭 = 9,

        已过期 = 10,

        作废 = 11,

        Cancelled = 12
    }

    /// <summary>
    /// 待采购状态
    /// </summary>
    public enum PurchasePendingStateEnum
    {
        Demand = 0,

        备料中 = 1,

        备料完成 = 2
    }

    public enum PurchaseOrderStateEnum
    {
        PendingReview = 0
    }

    public enum PurchaseOrderPaymentStatusEnum
    {
        Pending = 0
    }

    public enum PurchaseOrderReceivedStatusEnum
    {
        Pending = 0
    }

    public enum PurchaseOrderDeliveryMethodEnum
    {
        None = 0
    }

    public enum PurchaseOrderFreightMethodEnum
    {
        None = 0
    }

    public enum PurchaseOrderSettlementMethodEnum
    {
        None = 0
    }

    public enum InquiryStateEnum
    {
        Submit = 0,

        Assign = 1
    }

    public enum BomStateEnum
    {
        已取消 = 1
    }

    public enum SupplierStateEnum
    {
        已删除 = 0,

        正常 = 1
    }

    public enum SupplierContactStateEnum
    {
        已删除 = 0,

        正常 = 1
    }

    /// <summary>
    /// 单号序列类型
    /// </summary>
    public enum SequenceTypeEnum
    {
        KuCun = 1,

        RuKu = 2,

        ChuKu = 3,

        LotNo = 4,

        AfterSale = 5,

        PurchaseQuote = 6,

        ReturnSupplier = 7,

        采购单 = 8,

        供应商 = 9,

        供应商编码 = 10
    }

    public enum ExpressTypeEnum
    {
        None = 0,

        Outbound = 1
    }

    public enum FreightSettlementEnum
    {
    }
}
