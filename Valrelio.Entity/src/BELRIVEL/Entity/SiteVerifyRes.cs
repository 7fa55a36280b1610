/*
 * Newtonsoft deserializes this from a captcha site-verify JSON reply, and the attributes bind each
 * property to the reply's exact key, including the hyphenated and underscored ones. Score is not
 * nullable, so a reply without a score leaves it at 0.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class SiteVerifyRes
    {
        [Newtonsoft.Json.JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// 返回错误码
        /// </summary>
        [Newtonsoft.Json.JsonProperty("error-codes")]
        public List<string> ErrorCodes { get; set; }
        /// <summary>
        /// 返回接口调用时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("challenge_ts")]
        public DateTime? ChallengeTS { get; set; }

        /// <summary>
        /// 返回由谷歌生成的当前验证码的hostname
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostname")]
        public string HostName { get; set; }

        /// <summary>
        /// 返回验证分数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("score")]
        public decimal Score { get; set; }

        [Newtonsoft.Json.JsonProperty("action")]
        public string Action { get; set; }

        /// <summary>
        /// Has no key attribute, so Newtonsoft matches it by its own name; a reply without such a
        /// key leaves it false.
        /// </summary>
        public bool IsBlack { get; set; }
    }
}
