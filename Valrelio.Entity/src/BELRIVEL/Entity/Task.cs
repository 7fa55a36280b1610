using System;
using Chloe.Annotations;
namespace BELRIVEL.Entity
{
    [Table(Name = "Task")]
    public class SysTask
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? TaskID { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskName { get; set; }
        /// <summary>
        /// 任务参数，以JSON存储
        /// </summary>
        public string Param { get; set; }
        /// <summary>
        /// cron表达式
        /// </summary>
        public string Expression { get; set; }
        /// <summary>
        /// 任务描述
        /// </summary>
        public string Desc { get; set; }
        /// <summary>
        /// 程序集
        /// </summary>
        public string Assembly { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? UpdateTime { get; set; }
        /// <summary>
        /// 最近一次执行时间
        /// </summary>
        public DateTime? RecentRunTime { get; set; }
        /// <summary>
        /// 状态，0 挂起，1 正常
        /// </summary>
        public int? Status { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }

    /// <summary>
    /// 任务执行记录表
    /// </summary>
    [Table(Name = "TaskLog")]
    public class TaskLog
    {
        /// <summary>
        /// 日志ID
        /// </summary>
        public Guid? LogID { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        public Guid? TaskID { get; set; }
        /// <summary>
        /// 日志标题
        /// </summary>
        public string LogTitle { get; set; }
        /// <summary>
        /// 日志内容
        /// </summary>
        public string LogContent { get; set; }
        /// <summary>
        /// 任务执行日期
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
