using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 广告来源Dto
	/// </summary>
	public record AdvertiseReferrerRecordDto
	{
		/// <summary>
		/// Id
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		/// 来源ID
		/// </summary>
		public Guid SourceId { get; set; }

		/// <summary>
		/// 来源编号
		/// </summary>
		public string? SourceNo { get; set; }

		/// <summary>
		/// 广告数据类型(0-RFQ  1-询价单 2-询价单明细)
		/// </summary>
		public int Type { get; set; }

		/// <summary>
		/// 型号
		/// </summary>
		public string? PartNo { get; set; } = string.Empty;

		/// <summary>
		/// 着陆页面
		/// </summary>
		public string? LandingPage { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
		public string? Remark { get; set; }

		/// <summary>
		/// Utm来源
		/// </summary>
		public string? UtmSource { get; set; }

		/// <summary>
		/// Utm媒介
		/// </summary>
		public string? UtmMedium { get; set; }

		/// <summary>
		/// 广告系列Id
		/// </summary>
		public string? CampaignId { get; set; }

		/// <summary>
		/// 广告组Id
		/// </summary>
		public string? AdGroupId { get; set; }

		/// <summary>
		/// 关键词
		/// </summary>
		public string? Keyword { get; set; }

		/// <summary>
		/// 来源时间
		/// </summary>
		public DateTime? SourceTime { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? ReferrerRecordCreateTime { get; set; }
	}
}
