/*
 * Input for cancelling a purchase quote: the quote ID, its BOM line IDs and a remark, where the
 * ID, list and remark start non-null.
 */
using System;
using System.Collections.Generic;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 取消采购询价单参数类
    /// </summary>
    public class CancelPurchaseQuoteDto
    {
        /// <summary>
        /// 采购询价Id
        /// </summary>
        public Guid? PurchaseQuoteId { get; set; } = Guid.Empty;

        /// <summary>
        /// 采购询价BomIds
        /// </summary>
        public List<Guid?> PurchaseQuoteBomIds { get; set; } = new List<Guid?>();

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// Unlike the members above, it has no initializer and stays null until assigned.
        /// </summary>
        public List<Guid> IdList { get; set; }
    }
}
