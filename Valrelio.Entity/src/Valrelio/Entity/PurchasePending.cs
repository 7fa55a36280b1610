/*
 * Holds a pending purchase row tied to a sales order through SalesOrderId and SalesOrderBomId. It
 * records the customer, the part, the quantities and unit price, the assigned buyer and a State
 * that starts at 1. Id is a Guid key that the caller sets, and SalesName and BuyerName are
 * NotMapped.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购待定清单
    /// </summary>
    public class PurchasePending
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }

        public Guid SalesOrderId { get; set; }

        public string SalesOrderNo { get; set; } = string.Empty;

        public Guid CustomerId { get; set; }

        public string CustomerCode { get; set; } = string.Empty;

        public string CustomerRemark { get; set; } = string.Empty;

        public string Country { get; set; } = string.Empty;

        public string Currency { get; set; } = string.Empty;

        public decimal? ExchangeRate { get; set; }

        public Guid SalesId { get; set; }

        [NotMapped]
        public string SalesName { get; set; } = string.Empty;

        public string SalesRemark { get; set; } = string.Empty;

        public Guid SalesOrderBomId { get; set; }

        public string PartNo { get; set; } = string.Empty;

        public string MFG { get; set; } = string.Empty;

        public string DateCode { get; set; } = string.Empty;

        public string Package { get; set; } = string.Empty;

        public int Qty { get; set; }

        public int PurchaseQty { get; set; }

        public int UnpurchaseQty { get; set; }

        public decimal UnitPrice { get; set; }

        /// <summary>
        /// IsNoStock and IsExpedit are ints here but bools on PurchaseQuoteBom, so moving values
        /// between the two needs a conversion.
        /// </summary>
        public int IsNoStock { get; set; }

        public int State { get; set; } = 1;

        public Guid BuyerId { get; set; }

        [NotMapped]
        public string BuyerName { get; set; } = string.Empty;

        public string BuyerRemark { get; set; } = string.Empty;

        public int IsExpedit { get; set; }

        public Guid? CreatorId { get; set; }

        /// <summary>
        /// DateTime.Now gives the local time when the object is built; it serves as the insert
        /// default, and a row read back carries its stored value.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 销售订单明细状态（PurchasePendingOrderBomStateEnum）
        /// </summary>
        public int SalesOrderBomState { get; set; }
    }
}
