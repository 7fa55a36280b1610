/*
 * Order, payment and address states that the order services name. The numbers follow the order
 * in which the services compare them (for example every state from Audited to Delivered lies
 * below Cancel, and the confirm-states above it).
 */
using System.ComponentModel;

namespace Valrelio.Entity
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderEnum
    {
        /// <summary>
        /// Each Description carries the label text for its member, which can be read through
        /// DescriptionAttribute. Pending is the 0 member, so it is also the value an unset
        /// OrderEnum field holds.
        /// </summary>
        [Description("待处理")]
        Pending = 0,

        [Description("待审核")]
        待审核 = 1,

        [Description("客户同意")]
        客户同意 = 2,

        [Description("分销商已同意")]
        分销商已同意 = 3,

        [Description("已审核")]
        Audited = 4,

        [Description("待付款")]
        待付款 = 5,

        [Description("有效")]
        Valid = 6,

        /// <summary>
        /// PartPaid is 7 here but 1 in OrderPaymentStatusEnum. Casting a number between the two
        /// enums, or comparing across them, therefore mixes up states.
        /// </summary>
        [Description("部分支付")]
        PartPaid = 7,

        [Description("待重新付款")]
        WaitPayRetry = 8,

        [Description("已收款")]
        BillOfReceivable = 9,

        [Description("已付款")]
        Paid = 10,

        [Description("确认收款")]
        Receipt = 11,

        [Description("已备货")]
        Stocked = 12,

        [Description("已打包")]
        Packaged = 13,

        [Description("已发货")]
        Shipped = 14,

        [Description("已送达")]
        Delivered = 15,

        [Description("已提货")]
        已提货 = 16,

        /// <summary>
        /// 已提货 and 已完成 are also numbered below Cancel, after Delivered.
        /// </summary>
        [Description("已完成")]
        已完成 = 17,

        [Description("已取消")]
        Cancel = 18,

        [Description("已收款待确认")]
        WaitConfirmPayment = 19,

        [Description("待确认取消订单")]
        WaitConfirmCancelOrder = 20,

        [Description("已退款")]
        已退款 = 21,

        [Description("部分退款")]
        PartRefund = 22,

        /// <summary>
        /// OrderBomPending is the highest value, 23, and also lies above Cancel.
        /// </summary>
        [Description("待采购")]
        OrderBomPending = 23
    }

    /// <summary>
    /// 订单付款状态
    /// </summary>
    public enum OrderPaymentStatusEnum
    {
        /// <summary>
        /// Unpaid is 0, so a new or unset payment status reads as Unpaid.
        /// </summary>
        [Description("未付款")]
        Unpaid = 0,

        [Description("部分支付")]
        PartPaid = 1,

        [Description("全付")]
        FullPaid = 2,

        [Description("已退款")]
        已退款 = 3,

        [Description("部分退款")]
        部分退款 = 4
    }

    /// <summary>
    /// 收付款水单状态
    /// </summary>
    public enum PaymentReceiptStatusEnum
    {
        /// <summary>
        /// 待审核 is 0, so it is the default for a new value of this enum.
        /// </summary>
        待审核 = 0,

        已审核 = 1,

        失败 = 2,

        无需水单 = 3
    }

    public enum PaymentTypeEnum
    {
        /// <summary>
        /// This enum and several below start at 1 with no 0 member. An unset field of their type
        /// holds 0, which matches none of their names.
        /// </summary>
        Pay = 1
    }

    /// <summary>
    /// 订单内部状态
    /// </summary>
    public enum OrderStateEnum
    {
        NoPay = 0,

        Hang = 1,

        Preparing = 2
    }

    public enum OrderChangeTypeEnum
    {
        Cancel = 1
    }

    public enum OrderSourceEnum
    {
        官网 = 1
    }

    /// <summary>
    /// 订单地址类型（取值同 AddressType）
    /// </summary>
    public enum OrderAddressTypeEnum
    {
        /// <summary>
        /// 物流信息
        /// </summary>
        ShipAddress = 1,

        /// <summary>
        /// 发票信息
        /// </summary>
        BillingAddress = 2
    }

    /// <summary>
    /// This enum, OrderAddressTypeEnum above and EnumOrderAddressType below all use 1 for shipping
    /// and 2 for billing, so a number cast between them keeps its meaning.
    /// </summary>
    public enum AddressTypeEnum
    {
        ShipAddress = 1,

        BillAddress = 2
    }

    public enum EnumOrderAddressType
    {
        Shipping = 1,

        Billing = 2
    }

    public enum EnumSettlementMethod
    {
        CashPayment = 1,

        OtherPayment = 2
    }

    public enum EnumContactType
    {
        COEntered3rdPartyAccountNumber = 1
    }

    /// <summary>
    /// 订单跟进状态
    /// </summary>
    public enum SalesOrderFollowEnum
    {
        /// <summary>
        /// None is 0, so a new follow state is None rather than Following.
        /// </summary>
        None = 0,

        Following = 1,

        Invalid = 2
    }

    public enum SalesOrderStateEnum
    {
        PurchaseWaiting = 1
    }

    public enum MsgTypeEnum
    {
        订单支付 = 1
    }

    public enum MsgEnum
    {
        ChatMsg = 1
    }

    public enum MsgLogStateEnum
    {
        UnRead = 0
    }

    public enum CodeType
    {
        QTSSD = 1
    }

    public enum SourceChannelEnum
    {
        销售 = 1
    }

    public enum FollowRecordType
    {
        FollowUp = 1
    }

    public enum RoleTypeEnums
    {
        Saler = 1
    }

    public enum AchievementTypeEnum
    {
        Sub = 1
    }

    public enum FinanceApplicationApplyEnum
    {
        Sales = 1
    }

    public enum FinanceApplicationStateEnum
    {
        Revoked = 1
    }

    public enum FinanceApplicationTypeEnum
    {
        Collecting = 1,

        SalesError = 2
    }

    /// <summary>
    /// 购物车
    /// </summary>
    public static class ShopCartEnum
    {
        /// <summary>
        /// 下单状态
        /// </summary>
        public enum 下单状态
        {
            /// <summary>
            /// The nested enum is named through its class, as ShopCartEnum.下单状态. 购物车中 is 0, so it
            /// is the default.
            /// </summary>
            购物车中 = 0,

            已下单 = 1
        }
    }
}
