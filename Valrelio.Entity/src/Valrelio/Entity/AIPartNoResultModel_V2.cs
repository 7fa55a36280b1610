/*
 * AI part-number results with a nullable LastPID beside the lists; both JSON keys are fixed by
 * JsonPropertyName.
 */
using System.Text.Json.Serialization;

namespace Valrelio.Entity
{
    public class AIPartNoResultModel_V2
    {
        [JsonPropertyName("LastPID")]  
        public int? LastPID { get; set; }
        [JsonPropertyName("aiPartNoResultLists")]
        public List<AIPartNoResultList> AiPartNoResultLists { get; set; }

    }
}
