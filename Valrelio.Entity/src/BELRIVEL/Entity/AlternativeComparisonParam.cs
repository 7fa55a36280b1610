/*
 * Request for alternative-part comparisons: a list of products, each with a PID, part number and
 * manufacturer, plus an optional Limit. JsonPropertyName pins the key names regardless of any
 * naming policy.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity
{
    public  class AlternativeComparisonParam
    {
        /// <summary>
        /// 封装PID,料号，厂牌
        /// </summary>
        [JsonPropertyName("AlternativeComparisonProducts")]
        public List<AlternativeComparisonProductParam> AlternativeComparisonProducts { get; set; }

        /// <summary>
        /// Limit 参数大于1时返回指定数量的 替代料，传入0 或空时返回所有替代料
        /// </summary>
        [JsonPropertyName("Limit")]
        public int? Limit { get; set; }

    }
}
