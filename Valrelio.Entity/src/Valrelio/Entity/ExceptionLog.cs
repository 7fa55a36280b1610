/*
 * Chloe mapping of the ErrorLog table: one logged error with request context, keyed by an
 * auto-increment Id.
 */
using Chloe.Annotations;
using Newtonsoft.Json;
using System;

namespace Valrelio.Entity
{
    [Table("ErrorLog")]
    public class ExceptionLog
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// JSON names this property Date while the column keeps the name CreateTime, so serialized
        /// logs and the table use different names.
        /// </summary>
        [JsonProperty("Date")]
        public DateTime CreateTime { get; set; }

        public string Level { get; set; }

        public string Logger { get; set; }

        public string Message { get; set; }

        public string Exception { get; set; }

        public string MachineName { get; set; }

        public string RequestIP { get; set; }

        public string RequestUrl { get; set; }

        public string UserAgent { get; set; }

        public string Cookie { get; set; }

        public string UserIdentity { get; set; }
        public string SiteName { get; set; }
    }
}
