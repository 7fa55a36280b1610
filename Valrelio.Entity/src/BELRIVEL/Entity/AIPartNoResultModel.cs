/*
 * AI part-number search reply read with System.Text.Json. Its result list binds only to the exact
 * key aiPartNoResultLists, unless the options make matching case-insensitive.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity
{
    public class AIPartNoResultModel
    {
        /// <summary>
        /// AI料号查询结果集.
        /// </summary>
        [JsonPropertyName("aiPartNoResultLists")]
        public List<AIPartNoResultList> AiPartNoResultLists { get; set; }
    }
}
