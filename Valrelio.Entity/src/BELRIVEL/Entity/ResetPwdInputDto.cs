namespace Valrelio.Entity
{
	/// <summary>
	/// 重置密码dto
	/// </summary>
	public class ResetPwdInputDto
	{
		/// <summary>
		/// 用户名（目前用户名=邮箱地址）
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// 新密码
		/// </summary>
		public string NewPassword { get; set; }

		/// <summary>
		/// 确认密码
		/// </summary>
		public string ConfirmPassword { get; set; }

		/// <summary>
		/// token
		/// </summary>
		public string Token { get; set; }
	}
}
