/*
 * Output row pairing an IP and user agent with a Count, a time, a numeric Type and a country;
 * every field is nullable.
 */
using System;

namespace Valrelio.Entity
{
    public class AccessStatisticsOutputDto
    {

        public string? IP { get; set; }
        public string? UserAgent { get; set; }
        public int? Count { get; set; }
        public DateTime? CreateTime { get; set; }
        public int? Type { get; set; }
        public string? Country { get; set; }
    }
}
