/*
 * Adds a non-nullable source ID to the inherited PageParam paging fields.
 */
using System;

namespace Valrelio.Entity
{
    public class OperateLogDto : TALVARIO.DB.PageParam
    {
        /// <summary>
        /// 来源ID
        /// </summary>
        public Guid SourceID { get; set; }
    }
}
