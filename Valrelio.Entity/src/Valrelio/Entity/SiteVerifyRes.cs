/*
 * Receives a site-verification JSON response. Newtonsoft.Json attributes map its lowercase and
 * hyphenated keys onto these properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Valrelio.Entity
{
    public class SiteVerifyRes
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error-codes")]
        public List<string> ErrorCodes { get; set; }

        [JsonProperty("challenge_ts")]
        public DateTime? ChallengeTS { get; set; }

        [JsonProperty("hostname")]
        public string HostName { get; set; }

        [JsonProperty("score")]
        public decimal Score { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }
        /// <summary>
        /// This property has no JsonProperty attribute, so Newtonsoft.Json binds it only from a key
        /// named IsBlack, ignoring case. A response without that key leaves it false.
        /// </summary>
        public bool IsBlack { get; set; }
    }
}
