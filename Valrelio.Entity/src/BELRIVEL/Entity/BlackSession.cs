/*
 * Maps blocked session values to the BlackSession table.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 黑名单会话
    /// </summary>
    [Table(Name = "BlackSession")]
    public class BlackSession
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }

        /// <summary>
        /// Blocked session value, kept as a string.
        /// </summary>
        public string Session { get; set; }

        /// <summary>
        /// Nullable, so a row may carry no time.
        /// </summary>
        public DateTime? CreateTime { get; set; }


    }
}
