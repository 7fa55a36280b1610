/*
 * A mutable record carrying one ad referral: its setters allow field-by-field filling, yet
 * equality still compares every property.
 */
using System;

namespace Valrelio.Entity
{
public record AdvertiseReferrerRecordDto
{
    public Guid Id { get; set; }
    public Guid SourceId { get; set; }
    public string SourceNo { get; set; }
    public int Type { get; set; }
    /// <summary>
    /// Only PartNo defaults to empty; other strings stay null until set.
    /// </summary>
    public string PartNo { get; set; } = string.Empty;
    public string LandingPage { get; set; }
    public string Remark { get; set; }
    public string UtmSource { get; set; }
    public string UtmMedium { get; set; }
    public string CampaignId { get; set; }
    public string AdGroupId { get; set; }
    public string Keyword { get; set; }
    public DateTime? SourceTime { get; set; }
    public DateTime? ReferrerRecordCreateTime { get; set; }
}
}
