using System;

namespace BELRIVEL.Entity
{
    public class BomDataModel
    {
        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// 新客户商城询价数
        /// </summary>
        public int NewCustomerMallInquiryCount { get; set; }
        /// <summary>
        /// 新客户其它询价数
        /// </summary>
        public int NewCustomerOtherInquiryCount { get; set; }

        /// <summary>
        /// 所有新客户询价数
        /// </summary>
        public int NewCustomerInquiryCount { get; set; }
        /// <summary>
        /// 商城新询价数
        /// </summary>
        public int OnInquiryCount { get; set; }
        /// <summary>
        /// 其它询价数
        /// </summary>
        public int OtherInquiryCount { get; set; }
        /// <summary>
        /// 商城和其它合计询价数
        /// </summary>
        public int InquiryCount { get; set; }
        /// <summary>
        /// 总产品报价数
        /// </summary>
        public int InquiryItemCount { get; set; }
        /// <summary>
        /// 有效报价数
        /// </summary>
        public int ValidInquiryItemCount { get; set; }
        /// <summary>
        /// 留货报价数
        /// </summary>
        public int CancelInquiryItemCount { get; set; }
        /// <summary>
        /// 无货数
        /// </summary>
        public int NoStockInquiryCount { get; set; }
    }

    public class BomModel
    {
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 新客户商城询价数
        /// </summary>
        public int NewCustomerMallInquiryCount { get; set; }
        /// <summary>
        /// 新客户其它询价数
        /// </summary>
        public int NewCustomerOtherInquiryCount { get; set; }

        /// <summary>
        /// 所有新客户询价数
        /// </summary>
        public int NewCustomerInquiryCount { get; set; }
        /// <summary>
        /// 商城新询价数
        /// </summary>
        public int OnInquiryCount { get; set; }
        /// <summary>
        /// 其它询价数
        /// </summary>
        public int OtherInquiryCount { get; set; }
        /// <summary>
        /// 商城和其它合计询价数
        /// </summary>
        public int InquiryCount { get; set; }
    }

    public class BomItemModel
    {
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 总产品报价数
        /// </summary>
        public int InquiryItemCount { get; set; }
        /// <summary>
        /// 有效报价数
        /// </summary>
        public int ValidInquiryItemCount { get; set; }
        /// <summary>
        /// 留货报价数
        /// </summary>
        public int CancelInquiryItemCount { get; set; }
        /// <summary>
        /// 无货数
        /// </summary>
        public int NoStockInquiryCount { get; set; }
    }

}
