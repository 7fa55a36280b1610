/*
 * Row of the Task table for one scheduled job, holding its name, parameter, Expression, Assembly
 * and Class strings, description, status and the time it last ran.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("Task")]
public class SysTask
{
    [Column(IsPrimaryKey = true)]
    public Guid? TaskID { get; set; }
    public string TaskName { get; set; }
    public string Param { get; set; }
    public string Expression { get; set; }

    public string Desc { get; set; }
    public string Assembly { get; set; }
    public string Class { get; set; }

    public DateTime? CreateTime { get; set; }
    public DateTime? UpdateTime { get; set; }

    public DateTime? RecentRunTime { get; set; }
    public int? Status { get; set; }
    public string Remark { get; set; }
}
