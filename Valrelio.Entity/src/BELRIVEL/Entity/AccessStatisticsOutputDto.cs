using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 访问统计Dto
	/// </summary>
	public class AccessStatisticsOutputDto
	{
		/// <summary>
		/// 访问IP
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// 来源
		/// </summary>
		public string UserAgent { get; set; }

		/// <summary>
		/// 访问次数
		/// </summary>
		public int? Count { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? CreateTime { get; set; }

		/// <summary>
		/// 类型
		/// </summary>
		public int? Type { get; set; }

		/// <summary>
		/// 国家
		/// </summary>
		public string Country { get; set; }
	}
}
