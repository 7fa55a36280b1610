using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// One row of daily inquiry counts. No primary key column is marked.
    /// </summary>
    [Table(Name = "DailyInquirie")]
    public class DailyInquirie
    {
        /// <summary>
        /// Formatting and reparsing drops the time, giving local midnight of the creation day. For
        /// example, 2024-03-05 14:20 becomes 2024-03-05 00:00.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));

        /// <summary>
        /// 询价总量   
        /// </summary>
        public int TotalInquiry { get; set; }

        /// <summary>
        /// 询价（OctoPart）
        /// </summary>
        public int OctoPartInquiryNum { get; set; }

        /// <summary>
        /// 询价（outer）
        /// </summary>
        public int SeoInquiryNum { get; set; }

        /// <summary>
        /// 询价报价（outer）
        /// </summary>
        public int SeoInquiryReportNum { get; set; }

        /// <summary>
        /// 询价报价占比（outer）
        /// </summary>
        public decimal SeoInquiryReporPer
        {
            get;
            set;
        }
        /// <summary>
        /// 询价（direct）
        /// </summary>
        public int PaidInquiryNum { get; set; }

        /// <summary>
        /// 询价报价（direct）
        /// </summary>
        public int PaidInquiryReportNum { get; set; }

        /// <summary>
        /// 询价报价占比（direct）
        /// </summary>
        public decimal PaidInquiryReportPer
        {
            get;
            set;
        }

        /// <summary>
        /// 询价报价占比（总量）
        /// </summary>
        public decimal PaidInquiryReporPer
        {
            get;
            set;
        }
        /// <summary>
        /// 报价总量
        /// </summary>
        public int QuotesNum { get; set; }
        /// <summary>
        /// 无货
        /// </summary>
        public int NotInStockNum { get;  set; }

        /// <summary>
        /// 无货率（outer）
        /// </summary>
        public decimal SeoNotInStockPer
        {
            get;
            set;
        }
        /// <summary>
        /// 无货(direct)
        /// </summary>
        public int PaidNotInStockNum
        {
            get;
            set;
        }
        /// <summary>
        /// 无货率（direct）
        /// </summary>
        public decimal PaidNotInStockPer
        {
            get;
            set;
        }
    }
}
