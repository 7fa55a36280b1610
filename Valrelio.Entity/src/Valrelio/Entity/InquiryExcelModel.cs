using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// One export row per inquiry; yes/no values such as IsFirst and IsNullify are carried as text,
    /// not as bool.
    /// </summary>
    [Serializable]
    public class InquiryExcelModel
    {
        /// <summary>
        /// 年月
        /// </summary>
        public string MonthDate { get; set; }

        /// <summary>
        /// RFQ日期
        /// </summary>
        public DateTime TimeDate { get; set; }

        /// <summary>
        /// 是否首单
        /// </summary>
        public string IsFirst { get; set; }

        /// <summary>
        /// 询价来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 是否作废
        /// </summary>
        public string IsNullify { get; set; }

        /// <summary>
        /// 作废原因
        /// </summary>
        public string NullifyReason { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public string Channel { get; set; }

        /// <summary>
        /// 客户类别
        /// </summary>
        public string CustomerLevel { get; set; }

        /// <summary>
        /// 报价审核状态
        /// </summary>
        public string CheckState { get; set; }

        /// <summary>
        /// 销售跟进状态
        /// </summary>
        public string SaleState { get; set; }

    }
}
