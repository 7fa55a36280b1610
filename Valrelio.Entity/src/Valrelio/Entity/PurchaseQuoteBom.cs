using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购报价详细分页查询参数
    /// </summary>
    public class PurchaseQuoteBomPageDto : BaseQuery
    {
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
        public int? State { get; set; }

        /// <summary>
        /// 报价状态
        /// </summary>
        public int? BomState { get; set; }

        /// <summary>
        /// 无货
        /// </summary>
        public bool? IsNoStock { get; set; }
    }

    /// <summary>
    /// 编辑采购报价明细参数类
    /// </summary>
    public class UpdateQuoteBomDto
    {
        /// <summary>
        ///  主键
        /// </summary>
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// 采购型号
        /// </summary>
        public string QuotePartNo { get; set; } = string.Empty;

        /// <summary>
        /// 采购品牌
        /// </summary>
        public string QuoteMFG { get; set; } = string.Empty;

        /// <summary>
        ///  采购数量
        /// </summary>
        public int QuoteQty { get; set; }

        /// <summary>
        /// 采购批号
        /// </summary>
        public string QuoteDateCode { get; set; } = string.Empty;

        /// <summary>
        /// 采购封装
        /// </summary>
        public string QuotePackage { get; set; } = string.Empty;

        /// <summary>
        /// 采购交期
        /// </summary>
        public string QuoteLeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 成本美金
        /// </summary>
        public decimal CostPriceUSD { get; set; }

        /// <summary>
        /// 报价美金
        /// </summary>
        public decimal QuotePriceUSD { get; set; }

        /// <summary>
        /// 成本人民币
        /// </summary>
        public decimal CostPriceCNY { get; set; }

        /// <summary>
        /// 报价人民币
        /// </summary>
        public decimal QuotePriceCNY { get; set; }


        /// <summary>
        /// 无货
        /// </summary>
        public bool IsNoStock { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
    }
}
