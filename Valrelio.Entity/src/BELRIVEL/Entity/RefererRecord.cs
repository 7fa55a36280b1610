/*
 * Records traffic sources. ReferrerRecord maps to the "ReferrerRecord" table, and
 * ReferrerRecordDto carries the incoming request fields. AdReferrerRecordQueryParamDto holds
 * advertising parameters under their query-style names. ReferrerRecordDetai describes the
 * part-number lines of a source.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "ReferrerRecord")]
    public class ReferrerRecord
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public int Type { get; set; }
        public Guid? SourceBillID { get; set; }
        public string Location { get; set; }
        public string Referrer { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// DetailCount and NoStockCount start at 0 rather than null, so a record inserted without
        /// them stores zero counts.
        /// </summary>
        public int? DetailCount { get; set; } = 0;
        public int? OwnSite { get; set; }
        public string Country { get; set; }
        public string Remark { get; set; }
        public string CompanyName { get; set; }
        public string EmailSuffix { get; set; }
        public int? NoStockCount { get; set; } = 0;

        // 广告
        public int IsAdvertiseSource { get; set; }
        /// <summary>
        /// Every advertising field defaults to an empty string, so a visit with no ad parameters
        /// writes "" instead of NULL.
        /// </summary>
        public string UtmSource { get; set; } = string.Empty;
        public string UtmMedium { get; set; } = string.Empty;
        public string CampaignId { get; set; } = string.Empty;
        public string AdGroupId { get; set; } = string.Empty;
        public string Keyword { get; set; } = string.Empty;
        public string MatchType { get; set; } = string.Empty;
        public string DeviceModel { get; set; } = string.Empty;
        public string Device { get; set; } = string.Empty;
        public string LocPhysicalMs { get; set; } = string.Empty;
    }


    /// <summary>
    /// 流量来源，接收请求参数dto
    /// </summary>
    public class ReferrerRecordDto
    {
        public int Type { get; set; }
        public Guid? SourceBillID { get; set; }
        /// <summary>
        /// Location and Referrer default to empty strings, while Country, Remark, CompanyName and
        /// Email can arrive null.
        /// </summary>
        public string Location { get; set; } = string.Empty;
        public string Referrer { get; set; } = string.Empty;
        public string Country { get; set; }
        public string Remark { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// The entity has an EmailSuffix column and no Email column.
        /// </summary>
        public string Email { get; set; }
    }


    public class AdReferrerRecordQueryParamDto
    {
        /// <summary>
        /// There is one lowercase, underscore-style name for each advertising field of
        /// ReferrerRecord, running from UtmSource to LocPhysicalMs in the same order.
        /// </summary>
        public string utm_source { get; set; }
        public string utm_medium { get; set; }
        public string campaignid { get; set; }
        public string adgroupid { get; set; }
        public string keyword { get; set; }
        public string matchtype { get; set; }
        public string devicemodel { get; set; }
        public string device { get; set; }
        public string loc_physical_ms { get; set; }
    }

    /// <summary>
    ///流量来源明细 /询价记录
    /// </summary>
    public class ReferrerRecordDetai
    {
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Package { get; set; }
        public int? Qty { get; set; }
        public bool? NoStock { get; set; }
    }

}
