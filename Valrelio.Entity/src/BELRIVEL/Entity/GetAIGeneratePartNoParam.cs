/*
 * Request bounded by StartDate and EndDate strings and a nullable LastPID; attributes fix the JSON
 * names.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class GetAIGeneratePartNoParam
{
    [JsonPropertyName("StartDate")]public string StartDate {get;set;}
    [JsonPropertyName("EndDate")]public string EndDate {get;set;}
    [JsonPropertyName("LastPID")]public int? LastPID {get;set;}
}
