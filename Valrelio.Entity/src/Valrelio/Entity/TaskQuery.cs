/*
 * Paged query over tasks by optional status, name, optional task ID and path.
 */
using System;

namespace Valrelio.Entity
{
    public class TaskQuery : BaseQuery
    {
        public int? Status { get; set; }
        public string TaskName { get; set; }
        public Guid? TaskID { get; set; }
        public string TaskPath { get; set; }
    }
}
