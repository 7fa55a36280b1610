using System;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// Id is nullable here, while TaskJobListItemDto uses a plain int. Status is typed as
    /// TaskJobStatusEnum.
    /// </summary>
    public class TaskJobDto
    {
        public int? Id { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskJobName { get; set; }

        /// <summary>
        /// 任务描述
        /// </summary>
        public string TaskJobDescription { get; set; }

        /// <summary>
        /// Cron表达式
        /// </summary>
        public string CronExpression { get; set; }

        /// <summary>
        /// Cron表达式描述
        /// </summary>
        public string CronDescription { get; set; }

        /// <summary>
        /// 最近执行时间
        /// </summary>
        public DateTime? LatestRunTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 状态：1待运行、2运行中、3已禁用
        /// <para>
        /// 任务状态
        /// </para>
        /// </summary>
        public TaskJobStatusEnum Status { get; set; }
   
    }
    /// <summary>
    /// List row without CronExpression. Status here is a plain int holding the same 1/2/3 codes
    /// that TaskJobDto carries as an enum.
    /// </summary>
    public class TaskJobListItemDto
    {
        public int Id { get; set; }
        /// <summary>
        /// 任务名称
        /// </summary>
        public string TaskJobName { get; set; }

        /// <summary>
        /// 任务描述
        /// </summary>
        public string TaskJobDescription { get; set; }


        /// <summary>
        /// Cron表达式描述
        /// </summary>
        public string CronDescription { get; set; }

        /// <summary>
        /// 最近执行时间
        /// </summary>
        public DateTime? LatestRunTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 状态：1待运行、2运行中、3已禁用
        /// <para>
        /// 任务状态
        /// </para>
        /// </summary>
        public int Status { get; set; }
    }
}
