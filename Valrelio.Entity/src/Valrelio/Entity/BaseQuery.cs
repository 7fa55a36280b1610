/*
 * Common base for the query types here, adding an optional StartTime/EndTime pair to PageParam.
 */
using TALVARIO.DB;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 基础分页查询
    /// </summary>
	public class BaseQuery : PageParam
	{
		public DateTime? StartTime { get; set; }

		public DateTime? EndTime { get; set; }
	}
}
