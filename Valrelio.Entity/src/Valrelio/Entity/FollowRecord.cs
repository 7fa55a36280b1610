/*
 * Maps the FollowRecord table, where each row is one follow-up note tied to a source bill by
 * SourceBillID. It carries a state, a remark, timestamps and a comma-separated list of attachment
 * URLs.
 */
using Chloe.Annotations;
using TALVARIO.Util;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 跟进记录表
    /// </summary>
    [Table(Name = "FollowRecord")]
    public class FollowRecord
    {
        /// <summary>
        /// The database generates ID on insert, so a new instance leaves it at 0.
        /// </summary>
        [AutoIncrement, Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public Guid? SourceBillID { get; set; }
        public int? Type { get; set; }
        /// <summary>
        /// A newly constructed record starts in the Following state unless the caller sets another.
        /// </summary>
        public SalesOrderFollowEnum FollowState { get; set; } = SalesOrderFollowEnum.Following;
        public string Remark { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 附件地址，逗号分隔
        /// </summary>
        public string FileUrls { get; set; } = string.Empty;
    }
}
