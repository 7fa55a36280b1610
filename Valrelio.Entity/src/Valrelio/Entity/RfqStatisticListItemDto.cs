/*
 * One row of order and inquiry counts for a statistic period, along with the period type, a date
 * range as text and a creation time.
 */
using System;

namespace Valrelio.Entity
{
    public class RfqStatisticListItemDto
    {
        public Guid Id { get; set; }

        public int OnlineOrderCount { get; set; }

        public int OfflineOrderCount { get; set; }

        /// <summary>
        /// This total is computed on each read and never stored. For example, 3 online and 2
        /// offline orders give 5.
        /// </summary>
        public int TotalOrderCount { get => OnlineOrderCount + OfflineOrderCount; }

        /// <summary>
        /// Sums the two new-customer counts declared below in the same way and has no setter.
        /// </summary>
        public int NewCustomerTotalOrderCount { get => NewCustomerOnlineOrderCount + NewCustomerOfflineOrderCount; }

        public int NewCustomerOnlineOrderCount { get; set; }

        public int NewCustomerOfflineOrderCount { get; set; }

        public int ValidInquiryCount { get; set; }

        public int InquiryCount { get; set; }

        public int OutOfStockInquiryCount { get; set; }

        public int CancelInquiryCount { get; set; }

        public StatisticPeriodTypeEnum StatisticPeriodType { get; set; }

        public DateTime CreateTime { get; set; }

        public string StatisticDateRange { get; set; }

        public int OnlineOutOfStockInquiryCount { get; set; }

        public int OfflineOutOfStockInquiryCount { get; set; }

        public int PaymentSourceInquiryCount { get; set; }

        public int PaymentSourceOutOfStockInquiryCount { get; set; }

        public int OnlineInquiryCount { get; set; }
        public int OfflineInquiryCount { get; set; }
    }
}
