using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购报价
    /// </summary>
    public class PurchaseQuote
    {
        /// <summary>
        /// 采购报价Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// 采购报价方案编号
        /// </summary>
        public string No { get; set; } = string.Empty;

        /// <summary>
        /// 状态(1:待审核,2:已撤回,3:已驳回,4:已通过,5:已退回,6:已取消)
        /// </summary>
        public int State { get; set; } = 1;

        /// <summary>
        /// 编码
        /// </summary>
        public Guid RFQId { get; set; } = Guid.Empty;

        /// <summary>
        /// 状态(1:待审核,2:已撤回,3:已驳回,4:已通过,5:已退回,6:已取消)
        /// </summary>
        public int RFQState { get; set; } = 1;

        /// <summary>
        /// RFQ编号
        /// </summary>
        public string RFQNo { get; set; } = string.Empty;

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; } = string.Empty;

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;

        /// <summary>
        /// 负责销售Id
        /// </summary>
        public Guid SalesId { get; set; } = Guid.Empty;

        /// <summary>
        /// 负责销售名称
        /// </summary>
        [NotMapped]
        public string SalesName { get; set; } = string.Empty;

        /// <summary>
        /// 负责采购员Id
        /// </summary>
        public Guid BuyerId { get; set; } = Guid.Empty;

        /// <summary>
        /// 负责采购员名称
        /// </summary>
        public string BuyerName { get; set; } = string.Empty;

        /// <summary>
        /// BOM数量
        /// </summary>
        public int BomCount { get; set; } = 0;

        /// <summary>
        /// 已报价数
        /// </summary>
        public int QuoteCount { get; set; } = 0;

        /// <summary>
        /// 无货数量 
        /// </summary>
        public int NoStockCount { get; set; } = 0;

        /// <summary>
        /// 是否加急
        /// </summary>
        public bool IsExpedit { get; set; } = false;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 创建人Id
        /// </summary>
        public Guid CreatorId { get; set; } = Guid.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 采购报价清单型号集合
        /// </summary>
        public List<PurchaseQuoteBom> PurchaseQuoteBoms { get; set; } = new List<PurchaseQuoteBom>();

        public Guid ProcureManagerId { get; set; }
        public string ProcureManagerName { get; set; }
    }

    /// <summary>
    /// 采购报价清单信息
    /// </summary>
    public class PurchaseQuoteBom
    {
        /// <summary>
        /// 采购报价清单型号Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; } = Guid.Empty;

        /// <summary>
        /// 采购报价Id
        /// </summary>
        public Guid PurchaseQuoteId { get; set; } = Guid.Empty;

        /// <summary>
        /// 状态(1:待审核,2:已撤回,3:已驳回,4:已通过,5:已退回,6:已取消)
        /// </summary>
        public int State { get; set; } = 1;

        /// <summary>
        /// 编码
        /// </summary>
        public Guid RFQId { get; set; } = Guid.Empty;

        /// <summary>
        /// RFQ编号
        /// </summary>
        public string RFQNo { get; set; } = string.Empty;

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; } = string.Empty;

        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; } = string.Empty;

        /// <summary>
        /// 负责销售Id
        /// </summary>
        public Guid SalesId { get; set; } = Guid.Empty;

        /// <summary>
        /// 负责销售名称
        /// </summary>
        [NotMapped]
        public string SalesName { get; set; } = string.Empty;

        /// <summary>
        /// RFQ型号清单Id
        /// </summary>
        public Guid BomId { get; set; } = Guid.Empty;

        /// <summary>
        /// 状态(1:待审核,2:已审核,3:已驳回,4:已撤回,5:已退回,6:已取消)
        /// </summary>
        public int BomState { get; set; } = 1;

        /// <summary>
        /// 型号
        /// </summary>
        public string BomPartNo { get; set; } = string.Empty;

        /// <summary>
        /// 品牌
        /// </summary>
        public string BomMFG { get; set; } = string.Empty;

        /// <summary>
        /// DateCode
        /// </summary>
        public string BomDateCode { get; set; } = string.Empty;

        /// <summary>
        /// 封装
        /// </summary>
        public string BomPackage { get; set; } = string.Empty;

        /// <summary>
        /// 货期
        /// </summary>
        public string BomLeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 采购序号
        /// </summary>
        public int SortNo { get; set; } = 0;

        /// <summary>
        /// 销售序号
        /// </summary>
        [NotMapped]
        public int SerialNo { get; set; } = 0;

        /// <summary>
        /// 需求数量
        /// </summary>
        public int BomQty { get; set; } = 0;

        /// <summary>
        /// 客户预算
        /// </summary>
        public decimal BomUnitPrice { get; set; } = 0;

        /// <summary>
        /// 销售备注
        /// </summary>
        public string SalesRemark { get; set; } = string.Empty;

        /// <summary>
        /// 负责采购员Id
        /// </summary>
        public Guid BuyerId { get; set; } = Guid.Empty;

        /// <summary>
        /// 负责采购员名称
        /// </summary>
        [NotMapped]
        public string BuyerName { get; set; } = string.Empty;

        /// <summary>
        /// 报价型号
        /// </summary>
        public string QuotePartNo { get; set; } = string.Empty;

        /// <summary>
        /// 报价品牌
        /// </summary>
        public string QuoteMFG { get; set; } = string.Empty;

        /// <summary>
        /// 报价DC
        /// </summary>
        public string QuoteDateCode { get; set; } = string.Empty;

        /// <summary>
        /// 报价封装
        /// </summary>
        public string QuotePackage { get; set; } = string.Empty;

        /// <summary>
        /// 报价
        /// </summary>
        public string QuoteLeadTime { get; set; } = string.Empty;

        /// <summary>
        /// 是否无货(1:有货,2:无货)
        /// </summary>
        public bool IsNoStock { get; set; } = false;

        /// <summary>
        /// 报价数量
        /// </summary>
        public int QuoteQty { get; set; } = 0;

        /// <summary>
        /// 成本单价（USD）
        /// </summary>
        public decimal CostPriceUSD { get; set; } = 0;

        /// <summary>
        /// 报价单价（USD）
        /// </summary>
        public decimal QuotePriceUSD { get; set; } = 0;

        /// <summary>
        /// 成本单价（CNY）
        /// </summary>
        public decimal CostPriceCNY { get; set; } = 0;

        /// <summary>
        /// 报价单价（CNY）
        /// </summary>
        public decimal QuotePriceCNY { get; set; } = 0;

        /// <summary>
        /// 是否加急
        /// </summary>
        public bool IsExpedit { get; set; } = false;

        /// <summary>
        /// 采购备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 创建人Id
        /// </summary>
        public Guid CreatorId { get; set; } = Guid.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 报价时间
        /// </summary>
        public DateTime? QuoteTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        public Guid BdNo { get; set; }
        public int IsDelete { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Package { get; set; }
        public string DateCode { get; set; }
        public string LeadTime { get; set; }
        public int Qty { get; set; }
        public decimal PriceUSD { get; set; }
        public decimal PriceCNY { get; set; }
    }
}
