/*
 * Maps scheduled task log rows through Chloe. Only Id, Message, Level, TimeStamp, Exception and
 * Properties are columns, and the other properties are marked NotMapped.
 */
using NotMapped = Chloe.Annotations.NotMappedAttribute;
using System.Diagnostics.CodeAnalysis;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.ScheduledTask
{
    [Table(nameof(TaskJobLog))]
    public class TaskJobLog
    {
        /// <summary>Id</summary>
        [Column(IsPrimaryKey = true), Chloe.Annotations.AutoIncrement]
        public int Id { get; set; }

        /// <summary>消息</summary>
        public string Message { get; set; }

        /// <summary>消息模板</summary>
        [NotMapped]
        public string MessageTemplate { get; set; }

        /// <summary>等级</summary>
        public string Level { get; set; }

        /// <summary>时间</summary>
        public DateTime? TimeStamp { get; set; }

        /// <summary>异常</summary>
        public string Exception { get; set; }

        /// <summary>属性json</summary>
        public string Properties { get; set; }

        /// <summary>
        /// This and the NotMapped fields below are not stored by Chloe. After a read from the
        /// database they stay null unless code fills them.
        /// </summary>
        [NotMapped]
        public string ClientIP { get; set; }

        [NotMapped]
        public string Application { get; set; }

        [NotMapped]
        public string UserAgent { get; set; }

        [NotMapped]
        public string RequestUrl { get; set; }

        [NotMapped]
        public string RequestBody { get; set; }

    }
}
