namespace BELRIVEL.Entity
{
	/// <summary>
	/// 校验验证码的请求参数对象
	/// </summary>
	public class SiteVerifyParam
	{
		/// <summary>
		/// 私钥
		/// </summary>
		public string secret { get; set; }

		/// <summary>
		/// 验证TOKEN
		/// </summary>
		public string response { get; set; }

		/// <summary>
		/// 远端IP
		/// </summary>
		public string remoteip { get; set; }
	}
}
