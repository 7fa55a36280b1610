/*
 * One trace log entry with level, logger, message, machine and request details such as IP, URL,
 * user agent, cookie and user identity. The JsonProperty attribute makes Newtonsoft.Json read and
 * write CreateTime under the name "Date". Source defaults to "后台" when the producer leaves it
 * unset.
 */
using Chloe.Annotations;

using Newtonsoft.Json;

namespace Valrelio.Entity;
[Table("TraceLog")]
public class TraceLog
{
    [Column(IsPrimaryKey = true)]
    [AutoIncrement]
    public int Id { get; set; }

    [JsonProperty("Date")]
    public DateTime CreateTime { get; set; }
    public string Level { get; set; }
    public string Logger { get; set; }
    public string Message { get; set; }
    public string MachineName { get; set; }
    public string RequestIP { get; set; }
    public string RequestUrl { get; set; }
    public string UserAgent { get; set; }
    public string Cookie { get; set; }
    public string UserIdentity { get; set; }
    public string SiteName { get; set; }
    public string Source { get; set; } = "后台";
}
