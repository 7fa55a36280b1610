/*
 * Bad-request log query: a nullable RequestType code plus string filters on IP, email, URL and
 * parameters.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 异常请求日志信息表查询参数
	/// </summary>
	public class BadRequestInfoQuery : BaseQuery
	{
		public int? RequestType { get; set; }

		public string IP { get; set; }

		public string Email { get; set; }

		public string RequestUrl { get; set; }

		public string RequestParams { get; set; }
	}
}
