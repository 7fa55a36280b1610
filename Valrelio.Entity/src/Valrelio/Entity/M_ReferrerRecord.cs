/*
 * Defines two paged query filters for referrer records, both inheriting BaseQuery. The general
 * query filters by location, referrer, type, site, country, remark, company, email suffix, UTM
 * source and medium, campaign and ad group IDs, keyword, match type and device. The advertising
 * query keeps the location, type, remark, UTM, ad and device filters. Nullable members let an
 * unset filter stay distinct from zero or a default enum value.
 */
using System;

namespace Valrelio.Entity
{
    public class ReferrerRecordQuery : BaseQuery
    {
        public string Location { get; set; }
        public string Referrer { get; set; }
        public ReferrerRecordTypeEnum? Type { get; set; }
        public int? OwnSite { get; set; }
        public string Country { get; set; }
        public string Remark { get; set; }
        public string CompanyName { get; set; }
        public string EmailSuffix { get; set; }
        public string UtmSource { get; set; }
        public string UtmMedium { get; set; }
        /// <summary>
        /// Numeric here, while the advertising query carries the same campaign and ad group IDs as
        /// strings.
        /// </summary>
        public long? CampaignId { get; set; }
        public long? AdGroupId { get; set; }
        public string Keyword { get; set; }
        public string MatchType { get; set; }
        public string DeviceModel { get; set; }
        public string Device { get; set; }
        public string LocPhysicalMs { get; set; }
    }


    public  class AdvertiseReferrerRecordQuery: BaseQuery
    {
        public string Location { get; set; }
        public ReferrerRecordTypeEnum? Type { get; set; }
        public string Remark { get; set; }
        public string UtmSource { get; set; }
        public string UtmMedium { get; set; }
        public string CampaignId { get; set; }
        public string AdGroupId { get; set; }
        public string Keyword { get; set; }
        public string MatchType { get; set; }
        public string DeviceModel { get; set; }
        public string Device { get; set; }
        public string LocPhysicalMs { get; set; }

    }

}
