/*
 * BomDetail is one line of an inquiry list, stored in BomDetail and tied to its header by BMID. It
 * holds the requested part, quantity and target price, then the quote given back, with Quote and
 * PQuote fields and several status strings. The class and the quoted fields carry change-tracking
 * labels, and Identifies gives BDID as the record's identifying text.
 */
using TALVARIO.DB;
using TALVARIO.Util;
using System.ComponentModel;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "BomDetail")]
    [EntityChangeTrackingAttribute("询价明细",typeof(BomDetail))]
    public class BomDetail
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public Guid? BDID { get; set; }
        public Guid? BMID { get; set; }
        public int? SerialNo { get; set; }
        public int? ProductID { get; set; }
        /// <summary>
        /// Part number and manufacturer default to empty, while DateCode, Package and Description
        /// stay null until set.
        /// </summary>
        public string PartNo { get; set; } = string.Empty;
        public string MFG { get; set; } = string.Empty;
        [EntityChangeTrackingItem("需求年份")]
        public string DateCode { get; set; }
        [EntityChangeTrackingItem("需求包装")]
        public string Package { get; set; }
        public string Description { get; set; }
        public int? InquireQty { get; set; }
        public decimal? TargetPrice { get; set; }
        public bool? IsUrgent { get; set; }
        public DateTime? CreateTime { get; set; }
        public Guid? CreatorID { get; set; }
        public Guid? QuoterID { get; set; }
        public DateTime? QuoteTime { get; set; }
        [EntityChangeTrackingItem("报价品牌")]
        public string QuoteMFG { get; set; } = string.Empty;

        [EntityChangeTrackingItem("报价型号")]
        public string QuotePartNo { get; set; }

        [EntityChangeTrackingItem("报价货期")]
        public string QuoteDateCode { get; set; } = string.Empty;

        [EntityChangeTrackingItem("报价包装")]
        public string QuotePackage { get; set; } = string.Empty;
        public int? SendMode { get; set; }
        public string NotifyStatus { get; set; }
        public string InquireStatus { get; set; }
        public string QuoteStatus { get; set; }
        public DateTime? PQuoteTime { get; set; }
        public decimal? PQuoteCNYPrice { get; set; }
        public decimal? PQuoteUSDPrice { get; set; }
        [EntityChangeTrackingItem("报价数量")]
        public int? QuoteQty { get; set; }
        /// <summary>
        /// Defaults to zero, so a new line shows 0 rather than null; PQuotePrice has no default and
        /// starts null.
        /// </summary>
        [EntityChangeTrackingItem("报价价格")]
        public decimal? QuotePrice { get; set; } = decimal.Zero;
        [EntityChangeTrackingItem("报价备注")]

        public string PRemark { get; set; } = string.Empty;
        [EntityChangeTrackingItem("报价价格")]
        public decimal? PQuotePrice { get; set; }
        public string TradingStatus { get; set; }
        public Guid? BAID { get; set; }
        /// <summary>
        /// Non-nullable, so an unset status is 0.
        /// </summary>
        public int Status { get; set; }
        [EntityChangeTrackingItem("货期")]
        public string LeadTime { get; set; } = string.Empty;
        /// <summary>
        /// Neither of these is stored; they live only on the in-memory object.
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string RowFlag { get; set; }
        public bool? NoStock { get; set; }
        [Chloe.Annotations.NotMapped]
        public string PQuoteCurrency { get; set; } = string.Empty;

        [Chloe.Annotations.NotMapped]
        public string Identifies => this.BDID.ToString();
        

        public int IsDelete { get; set; }
        public string BomNo { get; set; }
        public string No { get; set; }
        public string Manufacturer { get; set; }
        public int? QuoteQuantity { get; set; }
        public decimal? SuggestPrices { get; set; }
        public string Country { get; set; }
        public string Currency { get; set; }
        public string CreateName { get; set; }
        public int? CancelReasonId { get; set; }
    }
}
