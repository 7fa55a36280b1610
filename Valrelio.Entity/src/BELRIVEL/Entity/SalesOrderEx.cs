/*
 * Sales order extended with view data. It adds address lists and the chosen ship and billing
 * addresses, cart items, express options and order lines. It also carries status text, a progress
 * bar, payments, follow-ups, a coupon, and payment and redirect fields. Most extras carry Chloe's
 * NotMapped, so queries leave them unset and code fills them afterwards. The cancel and refund
 * models are created with the order instead.
 */
using System;
using Chloe.Annotations;
using BELRIVEL.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    public class SalesOrderEx : SalesOrder
    {
        [NotMapped]
        public List<AddressInfo> ShipAddressList { get; set; }

        [NotMapped]
        public List<AddressInfo> BillingAddressList { get; set; }

        [NotMapped]
        public List<ShopCartEx> ShopCartList { get; set; }

        [NotMapped]
        public OrderAddress ShipAddress { get; set; }
        [NotMapped]
        public string TwoCode { get; set; }

        [NotMapped]
        public OrderAddress BillingAddress { get; set; }
        [NotMapped]
        public string CountryCode { get; set; }

        [NotMapped]
        public List<ExpressEx> ExpressList { get; set; }

        [NotMapped]
        public int? GoodsCount { get; set; }

        /// <summary>
        /// Required rejects only a null list; an empty list still passes validation, so it does not
        /// ensure that any line exists.
        /// </summary>
        [NotMapped]
        [Required(ErrorMessage = "产品明细不能为空")]
        public List<SalesOrderLine> OrderLineList { get; set; }

        [NotMapped]
        public string OrderStatusN { get; set; }
        /// <summary>
        /// 订单进度条
        /// </summary>
        [NotMapped]
        public List<StatusNode> StatusBar { get; set; }
        /// <summary>
        /// 支付记录
        /// </summary>
        [NotMapped]
        public List<Payments> PaymentsList { get; set; }

        [NotMapped]
        public List<FollowRecord> FollowRecordList { get; set; }
        /// <summary>
        /// 订单来源名称.
        /// </summary>
        [NotMapped]
        public string OrderSourceN { get; set; }

        /// <summary>
        /// Both this model and the refund model start as new objects with empty strings, so readers
        /// can use them without null checks.
        /// </summary>
        public OrderCancelModel OrderCancelModel { get; set; } = new OrderCancelModel();

        public OrderRefundModel OrderRefundModel { get; set; } = new OrderRefundModel();

        [NotMapped]
        public string RedirectUrl { get; set; }

        [NotMapped]
        public Guid? TempID { get; set; }

        [NotMapped]
        public string InvoiceID { get; set; }

        /// <summary>
        /// Held as a string here, unlike the decimal payment amount in TemplateMessage, so moving a
        /// value between them needs parsing.
        /// </summary>
        [NotMapped]
        public string PaymentAmount { get; set; }
        [NotMapped]
        public Coupon Coupon { get; set; }
        [NotMapped]
        public string Symbol { get; set; }
        /// <summary>
        /// 客户专属业务员名称.
        /// </summary>
        [NotMapped]
        public string SalerName { get; set; }
    }

    /// <summary>
    /// Marked Serializable, like the refund model; both of its fields start as empty strings, never
    /// null.
    /// </summary>
    [Serializable]
    public class OrderCancelModel
    {
        public string CancelReason { get; set; } = "";
        public string CancelWilfulness { get; set; } = "";
    }

    [Serializable]
    public class OrderRefundModel
    {
        public string RefundReason { get; set; } = "";
        public string RefundWilfulness { get; set; } = "";
    }
}
