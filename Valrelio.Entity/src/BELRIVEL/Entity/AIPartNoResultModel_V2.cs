/*
 * Second form of the AI part-number reply, adding LastPID, which stays null when the reply lacks
 * that key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity
{
    public class AIPartNoResultModel_V2
    {
        //当前请求最后匹配的PID
        [JsonPropertyName("LastPID")]
        public int? LastPID { get; set; }


        /// <summary>
        /// AI料号查询结果集.
        /// </summary>
        [JsonPropertyName("aiPartNoResultLists")]
        public List<AIPartNoResultList> AiPartNoResultLists { get; set; }

    }
}
