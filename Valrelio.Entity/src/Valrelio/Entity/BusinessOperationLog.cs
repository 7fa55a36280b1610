/*
 * Holds one operation log record. Each new instance starts with a fresh SourceID, the local
 * current time, and empty Operator and LogData strings.
 */
using Microsoft.VisualBasic;
using System;

namespace Valrelio.Entity
{
    public class BusinessOperationLog
    {
        public int ID { get; set; }
        public Guid SourceID { get; set; } = Guid.NewGuid();
        public string Operator { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.Now gives local time, not UTC.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public string LogData { get; set; } = string.Empty;
    }
}
