/*
 * Maps the RedirectUrl table through Chloe, pairing a CustomName with a RedirectCustomName under a
 * Guid key.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "RedirectUrl")]
    public class RedirectUrl
    {
        /// <summary>
        /// There is no AutoIncrement on this key, so the caller must assign the Guid before
        /// inserting.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public int? Type { get; set; }
        public DateTime? CreateTime { get; set; }
        public string CustomName { get; set; }
        public string RedirectCustomName { get; set; }
    }
}
