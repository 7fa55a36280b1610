/*
 * Operation-log paging query with the same string filters as ExceptionLogQuery plus an Arguments
 * filter.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 操作日志表分页查询参数
	/// </summary>
	public class OperationLogQuery : BaseQuery
	{
		public string Message { get; set; }

		public string RequestIP { get; set; }

		public string RequestUrl { get; set; }

		public string UserAgent { get; set; }

		public string Arguments { get; set; }
	}
}
