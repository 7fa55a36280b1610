using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 系统报警日志表：用报警微信
    /// </summary>
    [Table(Name = "SystemAlarmLog")]
    public class SystemAlarmLog
    {
        /// <summary>
        /// ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>
        /// 日期（yyyyMMdd）
        /// </summary>
        public string Date { get; set; } = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// 报警类型
        /// </summary>
        public int AlarmType { get; set; }
        /// <summary>
        /// 报警发送数量
        /// </summary>
        public int AlarmCount { get; set; }
        /// <summary>
        /// 成功记数
        /// </summary>
        public int SuccessCount { get; set; }
        /// <summary>
        /// 失败记数
        /// </summary>
        public int FailureCount { get; set; }

        /// <summary>
        /// 成功标识时间
        /// </summary>
        public DateTime? SuccessMarkTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 失败标识时间
        /// </summary>
        public DateTime? FailureMarkTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 报警描述
        /// </summary>
        public string Message { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 状态 (0-待报警处理或忽略 1-已处理 2-已忽略)
        /// </summary>
        public int State { get; set; }
    }
}
