/*
 * Paged query over task logs by optional task ID, log title and log content.
 */
using System;

namespace Valrelio.Entity
{
    public class TaskLogQuery : BaseQuery
    {
        public Guid? TaskID { get; set; }
        public string LogTitle { get; set; }
        public string LogContent { get; set; }
    }
}
