/*
 * Records one user action as a row of the UserOperationLog table: who did it, by name and optional
 * id, a free-text detail, and a creation time taken from the local clock when the object is built.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// UserOperationLog
    /// </summary>
    [Chloe.Annotations.Table("UserOperationLog")]
    public class UserOperationLog
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Operator
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// 操作人ID
        /// </summary>
        public Guid? OperatorId { get; set; }
        /// <summary>
        /// OperationDetail
        /// </summary>
        public string OperationDetail { get; set; }
        /// <summary>
        /// CreateTime
        /// </summary>
        public DateTime? CreateTime { get; set; } = DateTime.Now;
    }
}
