/*
 * Maps client-side error log rows through Chloe. Newtonsoft maps the JSON "Date" field onto
 * CreateTime, and the other fields hold message, logger, exception, argument, URL and level.
 */
using System;
using Newtonsoft.Json;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(ClientSideErrorLog))]
    public class ClientSideErrorLog
    {
        /// <summary>
        /// Auto-increment primary key, assigned by the database.
        /// </summary>
        [Column(IsPrimaryKey = true), Chloe.Annotations.AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// With Newtonsoft.Json, a JSON property named "Date" is read into and written from
        /// CreateTime.
        /// </summary>
        [JsonProperty("Date")]
        public DateTime CreateTime { get; set; }

        public string Message { get; set; }
        public string Logger { get; set; }
        public string Exception { get; set; }
        public string Argument { get; set; }
        public string RequestUrl { get; set; }

        /// <summary>
        /// Level starts as an empty string. The other strings start null.
        /// </summary>
        public string Level { get; set; } = string.Empty;
    }
}
