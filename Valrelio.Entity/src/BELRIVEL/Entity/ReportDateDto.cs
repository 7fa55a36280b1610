using System;

namespace Valrelio.Entity;

public class ReportDateDto
{
    /// <summary>
    /// 起始时间
    /// </summary>
    public DateTime? StartTime { get; set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    public DateTime? EndTime { get; set; }
}
