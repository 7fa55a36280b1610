/*
 * Carries the filter for a paged query of business operation logs, built on PageParam, narrowed by
 * log type and the id of the related record.
 */
using Valrelio.Entity.Enums;

using TALVARIO.DB;
using System;
using static System.Net.Mime.MediaTypeNames;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// Both filters start at their empty values: LogType at None and SourceID at Guid.Empty.
    /// </summary>
    public class BusinessOperationLogDto : PageParam
    {
        /// <summary>
        /// 业务操作日志类型
        ///  </summary>
        public BusinessOperationLogEnum LogType { get; set; } = BusinessOperationLogEnum.None;
        /// <summary>
        /// 相关数据Id
        /// </summary>
        public Guid SourceID { get; set; } = Guid.Empty;
    }
}
