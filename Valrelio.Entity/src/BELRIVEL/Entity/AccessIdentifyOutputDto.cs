using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 访问验证Dto
	/// </summary>
	public class AccessIdentifyOutputDto
	{
		/// <summary>
		/// IP地址
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// 当前验证码
		/// </summary>
		public string VerifyCode { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? CreateTime { get; set; }

		/// <summary>
		/// 过期时间
		/// </summary>
		public DateTime? InvalidTime { get; set; }

		/// <summary>
		/// 验证时间
		/// </summary>
		public DateTime? VerifyTime { get; set; }

		/// <summary>
		/// 国家
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// 验证状态
		/// </summary>
		public bool? Status { get; set; }
	}
}
