/*
 * Defines a serializable token record and a result model that reports failure until its fields are
 * set.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary> 二重防控台数据模型 </summary>
    [Serializable]
    public class TokenDto
    {
        public string requestUrl { get; set; } = "";
        public string routeUrl { get; set; } = "";
        public string guid { get; set; } = "";
        /// <summary>
        /// param starts null, while the strings start empty.
        /// </summary>
        public object param { get; set; } = null;
        public long timeSpan { get; set; } = 0L;
        /// <summary> accuratelyCheck </summary>
        public string sign { get; set; } = "";
        public bool verify { get; set; } = false;
        public string vti { get; set; } = "";
    }

    public class ResultModel
    {
        /// <summary>
        /// Defaults to error with code 403 and the message Invalid token, so an untouched instance
        /// reports failure.
        /// </summary>
        public string state { get; set; } = "error";//success  error
        public int code { get; set; } = 403;
        public string message { get; set; } = "Invalid token";
        public object data { get; set; } = new object();
    }
}
