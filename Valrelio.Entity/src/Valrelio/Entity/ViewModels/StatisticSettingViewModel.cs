/*
 * Holds statistic settings: upper and lower limits for online-order RFQs and for out-of-stock
 * RFQs, and a period type.
 */
using System;

namespace Valrelio.Entity.ViewModels
{
    public class StatisticSettingViewModel
    {
        /// <summary>
        /// Nullable, so the settings can carry no id.
        /// </summary>
        public Guid? Id { get; set; }
        public int RfqOnlineOrderUpperLimit { get; set; }
        public int RfqOnlineOrderLowerLimit { get; set; }
        public int RfqOutOfStockUpperLimit { get; set; }
        public int RfqOutOfStockLowerLimit { get; set; }
        /// <summary>
        /// Stored as a plain int rather than the StatisticPeriodTypeEnum used in
        /// RfqStatisticQueryParam.
        /// </summary>
        public int StatisticPeriodType { get; set; }

    }
}
