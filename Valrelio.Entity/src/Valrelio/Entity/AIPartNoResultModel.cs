/*
 * Wraps AI part-number result lists; the JSON key "aiPartNoResultLists" maps to the property.
 */
using System.Text.Json.Serialization;

namespace Valrelio.Entity
{
    public class AIPartNoResultModel
    {
        [JsonPropertyName("aiPartNoResultLists")]
        public List<AIPartNoResultList> AiPartNoResultLists { get; set; }

    }
}
