using System;

namespace BELRIVEL.Entity
{
    public class ErpToMallBomDetail
    {
        /// <summary>
        /// 报价详细Id
        /// </summary>
        public Guid? BDID { get; set; }
        /// <summary>
        /// Part No
        /// </summary>
        public string QuotePartNo { get; set; }
        /// <summary>
        /// 厂牌
        /// </summary>
        public string QuoteMFG { get; set; }
        /// <summary>
        /// Date Code
        /// </summary>
        public string QuoteDateCode { get; set; }
        /// <summary>
        /// 封装
        /// </summary>
        public string QuotePackage { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? QuoteQty { get; set; }
        /// <summary>
        /// 人民币价格
        /// </summary>
        public decimal? PQuoteCNYPrice { get; set; }
        /// <summary>
        /// 美元价格
        /// </summary>
        public decimal? PQuoteUSDPrice { get; set; }
        /// <summary>
        /// Lead time
        /// </summary>
        public string LeadTime { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string PRemark { get; set; }
        /// <summary>
        /// 是否无货
        /// </summary>
        public bool? NoStock { get; set; }
    }
}
