/*
 * Holds request-rate settings with URL filters, and the result returned when a request is
 * throttled.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class HttpRequestSetting
    {
        /// <summary>
        /// 每秒多少请求
        /// </summary>
        public int Rate { get; set; }

        public List<string> FilterUrls { get; set; } = new List<string>();

    }

    /// <summary>
    /// Defaults describe a rejection: Status false, a frequency message and code 429, the HTTP Too
    /// Many Requests status.
    /// </summary>
    public class RateResult
    {
        public object Data { get; set; }

        public bool Status { get; set; } = false;

        public string Message { get; set; } = "Excessive frequency of requests.";

        public int Code { get; set; } = 429;
    }

}
