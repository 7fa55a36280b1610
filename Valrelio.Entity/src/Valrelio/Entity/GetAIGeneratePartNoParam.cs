/*
 * Date range as strings plus a nullable LastPID; JsonPropertyName fixes each JSON name regardless
 * of the serializer's naming policy.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity
{
    public class GetAIGeneratePartNoParam
    {
        [JsonPropertyName("StartDate")]
        public string StartDate { get; set; }
        [JsonPropertyName("EndDate")]
        public string EndDate { get; set; }

        [JsonPropertyName("LastPID")]
        public int? LastPID { get; set; }
    }
}
