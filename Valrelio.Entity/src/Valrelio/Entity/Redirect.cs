/*
 * A redirect target URL with a status type that defaults to 302 when not set.
 */
using System;

namespace Valrelio.Entity
{
    public class Redirect
    {
        /// <summary>
        /// 重定向URL
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 重定向类型
        /// </summary>
        public int Type { get; set; } = 302;
    }
}
