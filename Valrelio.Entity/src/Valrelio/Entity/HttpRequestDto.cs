using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Record of one incoming HTTP request; the strings default to empty and Port and RequestTimes
    /// to 0 when not set.
    /// </summary>
    [Serializable]
    public class HttpRequestDto
    {
        /// <summary>
        /// 远程IP
        /// </summary>
        public string IP { get; set; } = "";
        
        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Raw User-Agent header text; it is empty when not set.
        /// </summary>
        public string UserAgent { get; set; } = "";

        /// <summary>
        /// 路径
        /// </summary>
        public string RequestUrl { get; set; } = "";

        /// <summary>
        /// 参数
        /// </summary>
        public string RequestParams { get; set; } = "";

        /// <summary>
        /// 请求次数
        /// </summary>
        public int RequestTimes { get; set; }
    }
}
