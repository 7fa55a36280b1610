using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购询价单分页查询参数
    /// </summary>
    public class PurchaseQuotePageDto : BaseQuery
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public string No { get; set; } = string.Empty;

        /// <summary>
        /// 询价单编号
        /// </summary>
        public string RFQNo { get; set; } = string.Empty;

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 业务员ID
        /// </summary>
        public List<Guid?> SalesIds { get; set; } = null;

        /// <summary>
        /// 采购员ID
        /// </summary>
        public List<Guid?> BuyerIds { get; set; } = null;

        /// <summary>
        /// 报价状态
        /// </summary>
        public int[] State { get; set; }

        /// <summary>
        /// 询价单状态
        /// </summary>
        public int? RFQState { get; set; }

    }
}
