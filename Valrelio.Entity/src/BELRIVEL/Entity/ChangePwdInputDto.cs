namespace BELRIVEL.Entity
{
	/// <summary>
	/// 修改密码Dto
	/// </summary>
	public class ChangePwdInputDto
	{
		/// <summary>
		/// 旧密码
		/// </summary>
		public string OldPassword { get; set; }

		/// <summary>
		/// 新密码
		/// </summary>
		public string NewPassword { get; set; }
	}
}
