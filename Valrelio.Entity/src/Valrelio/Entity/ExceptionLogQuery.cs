/*
 * Exception-log paging query filtered by message, request IP, request URL and user agent.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 异常日志表分页参数
	/// </summary>
	public class ExceptionLogQuery : BaseQuery
	{
		public string Message { get; set; }

		public string RequestIP { get; set; }

		public string RequestUrl { get; set; }

		public string UserAgent { get; set; }
	}
}
