/*
 * Maps the MessageSubscription table: an email address with its subscription time, keyed by a
 * nullable Guid.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 邮箱订阅表
    /// </summary>
    [Table("MessageSubscription")]
    public class MessageSubscription
    {
        [Column(IsPrimaryKey = true)]
        public Guid? SubID { get; set; }
        public string Email { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
