using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 确定报价输入Dto
	/// </summary>
	public class SureQuoteInputDto
	{
		/// <summary>
		/// BomDtlId集合
		/// </summary>
		public List<Guid?> BDIDs { get; set; }

		/// <summary>
		/// 邮件内容
		/// </summary>
		public string Content { get; set; }

		/// <summary>
		/// 抄送邮箱
		/// </summary>
		public string CCEmail { get; set; }
	}
}
