using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 登录用户输出Dto
	/// </summary>
	public class AdminUserOutputDto
	{
		/// <summary>
		/// 登录用户Id
		/// </summary>
		public Guid? UserID { get; set; }

		/// <summary>
		/// 显示名称
		/// </summary>
		public string NickName { get; set; }
	}
}
