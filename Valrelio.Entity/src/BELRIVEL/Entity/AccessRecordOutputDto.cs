using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 访问记录Dto
	/// </summary>
	public class AccessRecordOutputDto
	{
		/// <summary>
		/// IP
		/// </summary>
		public string IP { get; set; }

		/// <summary>
		/// 访问UA
		/// </summary>
		public string UserAgent { get; set; }

		/// <summary>
		/// 请求URL
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// 创建时间
		/// </summary>
		public DateTime? CreateTime { get; set; }

		/// <summary>
		/// Cookie中的session_id
		/// </summary>
		public string Session { get; set; }

		/// <summary>
		/// Cookie中的ga_spec_cookie
		/// </summary>
		public string Vti { get; set; } = "";

		/// <summary>
		/// 国家
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// IP属地(Province-City)
		/// </summary>
		public string ipLocation { get; set; }
	}
}
