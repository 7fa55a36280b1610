/*
 * One log entry for a task, tied to a SysTask row through TaskID, with a title, content and
 * creation time.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("TaskLog")]
public class TaskLog
{
    public Guid? LogID { get; set; }
    public Guid? TaskID { get; set; }
    public string LogTitle { get; set; }
    public string LogContent { get; set; }
    public DateTime? CreateTime { get; set; }
}
