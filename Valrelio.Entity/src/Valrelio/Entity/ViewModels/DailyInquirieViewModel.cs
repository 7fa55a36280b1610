/*
 * Holds daily inquiry statistics: a total, counts by source, stock and quote counts, percentage
 * values and the date they belong to.
 */
using TALVARIO.Util;
using System.Diagnostics.CodeAnalysis;

namespace Valrelio.Entity.ViewModels
{
    public class DailyInquirieViewModel
    {
        public int TotalInquiry { get; set; }
        public int OctoPartInquiryNum { get; set; }
        public int SeoInquiryNum { get; set; }
        /// <summary>
        /// The fields behind these properties start at 0, so each one acts like an auto-property
        /// that defaults to zero.
        /// </summary>
        private decimal seoInquiryPer = 0;
        public decimal SeoInquiryPer { get => seoInquiryPer; set => seoInquiryPer = value; }
        public int SeoInquiryReportNum { get; set; }
        private decimal seoInquiryReporPer = 0;
        public decimal SeoInquiryReporPer { get => seoInquiryReporPer; set => seoInquiryReporPer = value; }
        private decimal seoNotInStockNum = 0;
        /// <summary>
        /// SeoNotInStockNum is declared as a decimal, while NotInStockNum and PaidNotInStockNum are
        /// ints.
        /// </summary>
        public decimal SeoNotInStockNum { get => seoNotInStockNum; set => seoNotInStockNum = value; }
        private decimal seoNotInStockPer = 0;
        public decimal SeoNotInStockPer { get => seoNotInStockPer; set => seoNotInStockPer = value; }
        public int PaidInquiryNum { get; set; }
        private decimal paidInquiryPer = 0;
        public decimal PaidInquiryPer { get => paidInquiryPer; set => paidInquiryPer = value; }
        public int PaidInquiryReportNum { get; set; }
        private decimal paidInquiryReportPer = 0;
        public decimal PaidInquiryReportPer { get => paidInquiryReportPer; set => paidInquiryReportPer = value; }
        public int QuotesNum { get; set; }
        public int NotInStockNum { get; set; }
        public int PaidNotInStockNum { get; set; }
        private decimal paidNotInStockPer = 0;
        public decimal PaidNotInStockPer { get => paidNotInStockPer; set => paidNotInStockPer = value; }
        /// <summary>
        /// The local time is formatted to a date string and parsed back, which drops the time.
        /// Built at 15:42, for example, the object gets that day at 00:00.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
    }
}
