/*
 * Plain carriers for results and statistics. BaseResultModel wraps any payload with a numeric code
 * and a message, and DataResultModel wraps a page of records with its paging figures. The Bom
 * classes hold daily inquiry counts: BomModel and BomItemModel are keyed by a DateTime, and
 * BomDataModel uses a string Date and joins both sets of counts. None of these classes has mapping
 * attributes or logic.
 */
using System;

namespace Valrelio.Entity
{
    public class BaseResultModel<T>
    {
        public int Code { get; set; }

        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Data is a public field rather than a property, unlike Code and Message. It starts as
        /// default(T), which is null for reference types and zero for numbers.
        /// </summary>
        public T Data = default(T);
    }

    [Serializable]
    public class DataResultModel<T>
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int PageCount { get; set; }

        public int TotalCount { get; set; }

        /// <summary>
        /// Records starts as default, so for a list or array type it is null until a caller assigns
        /// it.
        /// </summary>
        public T Records { get; set; } = default;
    }

    public class BomDataModel
    {
        public string Date { get; set; }
        public int NewCustomerMallInquiryCount { get; set; }
        public int NewCustomerOtherInquiryCount { get; set; }
        public int NewCustomerInquiryCount { get; set; }
        public int OnInquiryCount { get; set; }
        public int OtherInquiryCount { get; set; }
        public int InquiryCount { get; set; }
        public int InquiryItemCount { get; set; }
        public int ValidInquiryItemCount { get; set; }
        public int CancelInquiryItemCount { get; set; }
        public int NoStockInquiryCount { get; set; }
    }
    public class BomModel
    {
        public DateTime Date { get; set; }
        public int NewCustomerMallInquiryCount { get; set; }
        public int NewCustomerOtherInquiryCount { get; set; }
        public int NewCustomerInquiryCount { get; set; }
        public int OnInquiryCount { get; set; }
        public int OtherInquiryCount { get; set; }
        public int InquiryCount { get; set; }
    }

    public class BomItemModel
    {
        public DateTime Date { get; set; }
        public int InquiryItemCount { get; set; }
        public int ValidInquiryItemCount { get; set; }
        public int CancelInquiryItemCount { get; set; }

        public int NoStockInquiryCount { get; set; }
    }
}
