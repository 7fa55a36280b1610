using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 合并客户Dto
	/// </summary>
	public class MergedCustomerOutputDto
	{
		/// <summary>
		/// 公司Id
		/// </summary>
		public Guid? CompanyID { get; set; }

		/// <summary>
		/// 公司名称
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// 国家
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// 来源站点
		/// </summary>
		public string Source { get; set; }

		/// <summary>
		/// 负责人Id
		/// </summary>
		public Guid? SalerID { get; set; }

		/// <summary>
		/// 负责人名称
		/// </summary>
		public string SalerName { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? CreateTime { get; set; }
	}
}
