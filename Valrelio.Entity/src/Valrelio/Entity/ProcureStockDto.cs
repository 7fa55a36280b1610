/*
 * Carries one procurement stock row: quote and sales order references, part details, quantity,
 * tax-exclusive and tax-inclusive prices, customs and VAT amounts, sale and purchase prices each
 * stored beside its own currency string, plus file and creator details. Only OrderId and
 * OrderBomIds have initializers, and the rest stay null until set, or 0 for Quantity.
 */
using System;
using System.Collections.Generic;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购报价库存表参数类
    /// </summary>
    public class ProcureStockDto
    {
        /// <summary>
        /// 报价Id
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;

        /// <summary>
        /// 报价BomIds
        /// </summary>
        public List<Guid?> OrderBomIds { get; set; } = new List<Guid?>();

        /// <summary>
        /// 销售订单Id
        /// </summary>
        public Guid? Id { get; set; }
        public string PartNo { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Non-nullable, so an unset quantity reads as 0 rather than null.
        /// </summary>
        public int Quantity { get; set; }
        public decimal? UnaTaxPrice { get; set; }
        public decimal? TaxInclPrice { get; set; }
        public string SalesOrderNo { get; set; }
        public DateTime? PODeliveryDate { get; set; }
        public decimal? Customs { get; set; }
        public decimal? VAT { get; set; }
        public decimal? Price { get; set; }
        public string DateCode { get; set; }
        public string LeadTime { get; set; }
        public int? MinOrderQty { get; set; }
        public string SalesCurrency { get; set; }
        public decimal? PurchasePrice { get; set; }
        public string PurchaseCurrency { get; set; }
        public string Remark { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string CreateName { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
