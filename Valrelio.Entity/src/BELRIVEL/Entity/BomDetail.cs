/*
 * Maps one line of a quote request to the BomDetail table, tied to its header by BMID and to an
 * address row by BAID. The row pairs what the customer asked for (PartNo, MFG, DateCode, Package,
 * InquireQty, TargetPrice) with what was quoted (the Quote-prefixed fields and QuoteQty). It adds
 * purchase-side prices in CNY and USD, with their time and remark. Status fields are text codes
 * listed in their summaries: InquireStatus and QuoteStatus use Y, while TradingStatus uses Y, N,
 * C, or empty when not yet handled. RowFlag and PQuotePrice are not stored.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 询价单详情表
    /// </summary>
    [Table(Name = "BomDetail")]
    public class BomDetail
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? BDID { get; set; }
        /// <summary>
        /// 询价单Id
        /// </summary>
        public Guid? BMID { get; set; }
        /// <summary>
        /// 执行
        /// </summary>
        public int? SerialNo { get; set; }
        /// <summary>
        /// 商品Id
        /// </summary>
        public int? ProductID { get; set; }
        /// <summary>
        /// 询价型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        ///询价厂商
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// 询价批号
        /// </summary>
        public string DateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 询价数量
        /// </summary>
        public int? InquireQty { get; set; }
        /// <summary>
        /// 目标价
        /// </summary>
        public decimal? TargetPrice { get; set; }
        /// <summary>
        /// 是否加急 true 加急
        /// </summary>
        public bool? IsUrgent { get; set; }

        /// <summary>
        /// Status has no summary and is a non-nullable int, so a new detail starts at 0 and always
        /// holds a number, unlike the nullable fields around it.
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 增加时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 添加人
        /// </summary>
        public Guid? CreatorID { get; set; }
        /// <summary>
        /// 报价人Id
        /// </summary>
        public Guid? QuoterID { get; set; }
        /// <summary>
        /// 报价时间
        /// </summary>
        public DateTime? QuoteTime { get; set; }
        /// <summary>
        /// 报价型号
        /// </summary>
        public string QuotePartNo { get; set; }
        /// <summary>
        /// 报价厂商
        /// </summary>
        public string QuoteMFG { get; set; }
        /// <summary>
        /// 报价批号
        /// </summary>
        public string QuoteDateCode { get; set; }
        /// <summary>
        /// 报价封装
        /// </summary>
        public string QuotePackage { get; set; }
        /// <summary>
        /// 报价
        /// </summary>
        public decimal? QuotePrice { get; set; }

        /// <summary>
        /// 是否推送报价  0 不推送 1 推送
        /// </summary>
        public int? SendMode { get; set; }
        /// <summary>
        /// 通知状态： 0 未通知 1 通知客户  2 通知供应商
        /// </summary>
        public string NotifyStatus { get; set; }

        /// <summary>
        /// 是否询价  Y 已询价
        /// </summary>
        public string InquireStatus { get; set; }

        /// <summary>
        /// 是否报价 Y 已询价
        /// </summary>
        public string QuoteStatus { get; set; }

        /// <summary>
        /// 采购报价时间
        /// </summary>
        public DateTime? PQuoteTime { get; set; }
        /// <summary>
        ///采购报价人民币
        /// </summary>
        public decimal? PQuoteCNYPrice { get; set; }
        /// <summary>
        ///采购报价美元
        /// </summary>
        public decimal? PQuoteUSDPrice { get; set; }

        /// <summary>
        ///报价数量
        /// </summary>
        public int? QuoteQty { get; set; }

        /// <summary>
        /// Not stored: only PQuoteCNYPrice and PQuoteUSDPrice are persisted. A price placed here is
        /// lost on save and is null on every loaded row until code sets it.
        /// </summary>
        [NotMapped]
        public decimal? PQuotePrice { get; set; }
        /// <summary>
        /// 采购报价备注
        /// </summary>
        public string PRemark { get; set; }
        /// <summary>
        /// 是否交易   空：未操作      Y 交易      N 未交易  C 交易取消
        /// </summary>
        public string TradingStatus { get; set; }
        /// <summary>
        /// BOM地址Id
        /// </summary>
        public Guid? BAID { get; set; }

        /// <summary>
        /// 是否可报 1 正常   0 缺货
        /// </summary>
        [NotMapped]
        public string RowFlag { get; set; }
        /// <summary>
        /// 交期时间
        /// </summary>
        public string LeadTime { get; set; }
        /// <summary>
        /// 是否无库存
        /// </summary>
        public bool? NoStock { get; set; }
    }
}
