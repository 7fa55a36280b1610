using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// ERP与MallBom元素
    /// </summary>
    public class ErpToMallBomDetail
    {
        /// <summary>
        /// ERP中的BOM子项ID
        /// </summary>
        public Guid? BDID { get; set; }
        /// <summary>
        /// 物料型号
        /// </summary>
        public string QuotePartNo { get; set; }
        /// <summary>
        /// 厂商
        /// </summary>
        public string QuoteMFG { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public string QuoteDateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string QuotePackage { get; set; }
        /// <summary>
        /// 采购数量
        /// </summary>
        public int? QuoteQty { get; set; }
        /// <summary>
        /// 外部供应商报价
        /// </summary>
        public decimal? PQuoteCNYPrice { get; set; }
        /// <summary>
        /// 外部供应商报价
        /// </summary>
        public decimal? PQuoteUSDPrice { get; set; }
        /// <summary>
        /// 交期
        /// </summary>
        public string LeadTime { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 外部供应商备注
        /// </summary>
        public string PRemark { get; set; }
        /// <summary>
        /// 无货（特殊情况）添加无货标识
        /// </summary>
        public bool? NoStock { get; set; }
    }
}
