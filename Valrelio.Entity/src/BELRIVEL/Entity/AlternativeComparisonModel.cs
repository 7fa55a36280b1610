/*
 * Alternative-part comparison reply for System.Text.Json: a list of comparisons plus an image
 * prefix string. The attributes fix the PascalCase key names for both reading and writing.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity
{
    public class AlternativeComparisonModel
    {
        /// <summary>
        /// AI料号查询结果集.
        /// </summary>
        [JsonPropertyName("AlternativeComparisons")]
        public List<AlternativeComparisons> AlternativeComparisons { get; set; }
        /// <summary>
        /// 图片前缀地址
        /// </summary>
        [JsonPropertyName("PrefixImg")]
        public string PrefixImg { get; set; }
    }
}
