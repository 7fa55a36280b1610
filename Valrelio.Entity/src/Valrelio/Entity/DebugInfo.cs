/*
 * Records one HTTP call for debugging: where it went, its parameters, whether it worked and the
 * error text.
 */
using Nest;
using System;

namespace Valrelio.Entity
{
    public class DebugInfo 
    {
        /// <summary>
        /// Each new instance gets a fresh random ID, and Res starts as failure until the caller
        /// records success.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        /// <summary>
        /// http请求的语言
        /// </summary>
        public string APISite { get; set; } = "商城";
        /// <summary>
        /// http链接地址
        /// </summary>
        public string Url { get; set; } = string.Empty;

        /// <summary>
        /// http请求参数
        /// </summary>
        public string Params { get; set; } = string.Empty;

        /// <summary>
        /// http响应结果：成功、失败
        /// </summary>
        public string Res { get; set; } = "失败";

        /// <summary>
        /// 具体的错误信息
        /// </summary>
        public string Error { get; set; } = string.Empty;

        public DateTime CreateTime { get; set; } = DateTime.Now;

    }
}
