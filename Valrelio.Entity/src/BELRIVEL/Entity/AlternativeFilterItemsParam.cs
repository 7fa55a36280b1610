/*
 * Filter-options request over a part's alternatives: PID picks the part, and each list holds
 * values for one facet named like a string field of AlternativeProduct.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class AlternativeFilterItemsParam
{
    [JsonPropertyName("CurrentFilterItems")]public string CurrentFilterItems {get;set;}//当前筛选项
    [JsonPropertyName("PID")]public int? PID {get;set;}
    /// <summary>
    /// JsonPropertyName fixes every wire name, so the JSON keys match these property names whatever
    /// naming policy the serializer uses.
    /// </summary>
    [JsonPropertyName("Alternative_MFG")]public List<string>  Alternative_MFG {get;set;}
    [JsonPropertyName("Package")]public List<string> Package {get;set;}
    [JsonPropertyName("AlternativeExplanation")]public List<string> AlternativeExplanation {get;set;}
    [JsonPropertyName("LifeCycle")]public List<string> LifeCycle {get;set;}
    [JsonPropertyName("OverallRisk")]public List<string> OverallRisk {get;set;}
    [JsonPropertyName("MFGTerritory")]public List<string> MFGTerritory {get;set;}
}
