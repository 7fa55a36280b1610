/*
 * Sales order detail model that extends SalesOrder with display data Chloe does not map and with
 * sub-items the change tracker records. The class attribute names it for auditing. ShipAddress,
 * BillingAddress, OrderLineList and PaymentsList each carry an EntityChangeTrackingItem with their
 * element type and sort kind: Modify for the addresses, Add for lines and payments. Those four,
 * along with the cancel and refund models, are created with the object, so they are non-null on a
 * new instance. Required on OrderLineList fails only on null, so an empty list still passes
 * validation.
 */
using Chloe.Annotations;
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 销售单详情
    /// </summary>
    [EntityChangeTracking("销售单详情", typeof(SalesOrderEx))]
    public class SalesOrderEx : SalesOrder
    {
        #region NotMapped

        /// <summary>
        /// Lists of AddressInfo, separate from the single tracked OrderAddress values below;
        /// filling one does not fill the other.
        /// </summary>
        [NotMapped]
        public List<AddressInfo> ShipAddressList { get; set; }

        [NotMapped]
        public List<AddressInfo> BillingAddressList { get; set; }

        /// <summary>
        /// Cart lines with full ProductEx data, kept apart from the order lines in OrderLineList.
        /// </summary>
        [NotMapped]
        public List<ShopCartEx> ShopCartList { get; set; }

        /// <summary>
        /// Two country code fields held side by side; nothing here keeps them in step.
        /// </summary>
        [NotMapped]
        public string TwoCode { get; set; }

        [NotMapped]
        public string CountryCode { get; set; }

        [NotMapped]
        public List<ExpressEx> ExpressList { get; set; }

        /// <summary>
        /// Nullable, so an unset count reads as null rather than zero.
        /// </summary>
        [NotMapped]
        public int? GoodsCount { get; set; }

        /// <summary>
        /// OrderStatusN and OrderSourceN are display text; both are unmapped, so changing them
        /// alters no stored column.
        /// </summary>
        [NotMapped]
        public string OrderStatusN { get; set; }

        /// <summary>
        /// 订单状态条
        /// </summary>
        [NotMapped]
        public List<StatusNode> StatusBar { get; set; }
        /// <summary>
        /// 标记记录
        /// </summary>
        [NotMapped]
        public List<FollowRecord> FollowRecordList { get; set; }

        [NotMapped]
        public string OrderSourceN { get; set; }
        /// <summary>
        ///投产成功后跳转地址
        /// </summary>
        [NotMapped]
        public string RedirectUrl { get; set; }
        [NotMapped]
        public Guid? TempID { get; set; }
        [NotMapped]
        public string InvoiceID { get; set; }
        /// <summary>
        /// The amount is held as text, as in PaymentResult, so it must be parsed before any
        /// arithmetic.
        /// </summary>
        [NotMapped]
        public string PaymentAmount { get; set; }

        /// <summary>
        /// Holds the whole Coupon entity, not only its ID.
        /// </summary>
        [NotMapped]
        public Coupon Coupon { get; set; }
        /// <summary>
        /// 货币符号
        /// </summary>
        [NotMapped]

        public string Symbol { get; set; }
        [NotMapped]
        public string SalerName { get; set; }
        #endregion

        #region 审计项(EntityChangeTracking)

        /// <summary>
        /// 收货地址
        /// </summary>
        [NotMapped]
        [EntityChangeTrackingItem("收货地址", EnumSubItemSort.Modify, typeof(OrderAddress))]
        public OrderAddress ShipAddress { get; set; } = new OrderAddress();

        /// <summary>
        /// 账单地址
        /// </summary>
        [NotMapped]
        [EntityChangeTrackingItem("账单地址", EnumSubItemSort.Modify, typeof(OrderAddress))]
        public OrderAddress BillingAddress { get; set; } = new OrderAddress();

        /// <summary>
        /// 产品明细列表
        /// </summary>
        [NotMapped]
        [Required(ErrorMessage = "产品明细不能为空")]
        [EntityChangeTrackingItem("产品明细", EnumSubItemSort.Add, typeof(SalesOrderLine))]
        public List<SalesOrderLine> OrderLineList { get; set; } = new List<SalesOrderLine>();

        /// <summary>
        /// 支付流水列表
        /// </summary>
        [NotMapped]
        [EntityChangeTrackingItem("支付流水", EnumSubItemSort.Add, typeof(Payments))]
        public List<Payments> PaymentsList { get; set; } = new List<Payments>();
        #endregion

        #region 扩展实体
        /// <summary>
        /// 记录订单取消信息
        /// </summary>
        public OrderCancelModel OrderCancelModel { get; set; } = new OrderCancelModel();
        /// <summary>
        /// 记录订单退款信息
        /// </summary>
        public OrderRefundModel OrderRefundModel { get; set; } = new OrderRefundModel();
        #endregion

        [NotMapped]
        public int FollowRecordCount { get; set; }
        [NotMapped]
        public int FollowColor { get; set; }
        [NotMapped]
        public string PaymentStatusName { get; set; }
        [NotMapped]
        public string Country { get; set; }
        [NotMapped]
        public bool IsCredit { get; set; }
        [NotMapped]
        public string CompanyLevel { get; set; }
        [NotMapped]
        public string CompanyLevelName { get; set; }
        [NotMapped]
        public string CompanyCategory { get; set; }
        [NotMapped]
        public string CompanyCategoryName { get; set; }
        [NotMapped]
        public string CompanyBannerIds { get; set; }
        [NotMapped]
        public List<CompanyTagRel> CompanyTags { get; set; }
        [NotMapped]
        public List<CompanyContactTagRel> CompanyContactTags { get; set; }
        /// <summary>
        /// 付款单汇总
        /// </summary>
        [NotMapped]
        public PaymentModel PaymentData { get; set; } = new PaymentModel();
    }

    /// <summary>
    /// 记录订单取消信息
    /// </summary>
    [Serializable]
    public class OrderCancelModel
    {
        /// <summary>
        /// 取消原因
        /// </summary>
        public string CancelReason { get; set; } = "";
        /// <summary>
        /// 取消原因详情
        /// </summary>
        public string CancelWilfulness { get; set; } = "";
    }

    /// <summary>
    /// 记录订单退款信息
    /// </summary>
    [Serializable]
    public class OrderRefundModel
    {
        /// <summary>
        /// 退款原因
        /// </summary>
        public string RefundReason { get; set; } = "";
        /// <summary>
        /// 退款原因详情
        /// </summary>
        public string RefundWilfulness { get; set; } = "";
    }
}
