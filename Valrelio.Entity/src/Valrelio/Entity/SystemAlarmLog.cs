/*
 * Tallies alarms of one AlarmType for a day, with a total, success and failure counts, the latest
 * success and failure times, a message and a display State. Date defaults to today's local date as
 * an eight-digit yyyyMMdd string, so it sorts and compares as text in date order. Both mark times
 * and UpdateTime default to now, so a new row shows a success time and a failure time before
 * either has happened.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

[Table(Name = "SystemAlarmLog")]
public class SystemAlarmLog
{
    [Column(IsPrimaryKey = true)]
    public int ID { get; set; }
    /// <summary>
    /// 转码日期
    /// </summary>
    public string Date { get; set; } = DateTime.Now.ToString("yyyyMMdd");
    /// <summary>
    /// 转询价单失败标记
    /// </summary>
    public int AlarmType { get; set; }
    /// <summary>
    /// 日志总数
    /// </summary>
    public int AlarmCount { get; set; }
    /// <summary>
    /// 成功个数
    /// </summary>
    public int SuccessCount { get; set; }
    /// <summary>
    /// 失败个数
    /// </summary>
    public int FailureCount { get; set; }
    /// <summary>
    /// 最近一次执行成功时间
    /// </summary>
    public DateTime? SuccessMarkTime { get; set; } = DateTime.Now;
    /// <summary>
    /// 最近一次执行失败时间
    /// </summary>
    public DateTime? FailureMarkTime { get; set; } = DateTime.Now;
    /// <summary>
    /// 消息
    /// </summary>
    public string Message { get; set; } = string.Empty;
    /// <summary>
    /// 状态（0：成功；1：警告；2：失败；-1：不显示
    /// </summary>
    public int State { get; set; }
    public DateTime CreateTime { get; set; } = DateTime.Now;
    public DateTime? UpdateTime { get; set; } = DateTime.Now;
}
