/*
 * Paged query over trace logs by message, request IP, request URL and user agent.
 */
namespace Valrelio.Entity
{
    public class TraceLogQuery : BaseQuery
    {
        public string Message { get; set; }
        public string RequestIP { get; set; }
        public string RequestUrl { get; set; }
        public string UserAgent { get; set; }

    }
}
