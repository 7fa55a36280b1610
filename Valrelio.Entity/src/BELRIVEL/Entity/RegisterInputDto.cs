using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
	/// <summary>
	/// 注册参数对象
	/// </summary>
	public class RegisterInputDto : TrafficSourceDto
	{
		/// <summary>
		/// 用户名
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// 密码
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// 联系人
		/// </summary>
		public string Contact { get; set; }

		/// <summary>
		/// 电话
		/// </summary>
		public string Telephone { get; set; }

		/// <summary>
		/// 公司名称
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// 公司简称
		/// </summary>
		public string CompanyCode { get; set; }

		/// <summary>
		/// 国家/地区
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// 省/州
		/// </summary>
		public string State { get; set; }

		/// <summary>
		/// 城市
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// 地址
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		/// 验证码
		/// </summary>
		public string VerifyCode { get; set; }
	}
}
