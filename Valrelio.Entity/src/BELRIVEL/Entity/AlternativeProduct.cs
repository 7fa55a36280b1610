/*
 * One alternative-part row: its own PID, manufacturer part number and manufacturer, plus package,
 * explanation, life-cycle, risk and territory text.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class AlternativeProduct
{
    /// <summary>
    /// Only the PID is nullable; the string fields line up by name with the facet lists in
    /// AlternativeProductsParam.
    /// </summary>
    [JsonPropertyName("Alternative_PID")]public int? Alternative_PID {get;set;}
    [JsonPropertyName("Alternative_MFGPartNo")]public string Alternative_MFGPartNo {get;set;}
    [JsonPropertyName("Alternative_MFG")]public string Alternative_MFG {get;set;}
    [JsonPropertyName("Package")]public string Package {get;set;}
    [JsonPropertyName("AlternativeExplanation")]public string AlternativeExplanation {get;set;}
    [JsonPropertyName("LifeCycle")]public string LifeCycle {get;set;}
    [JsonPropertyName("OverallRisk")]public string OverallRisk {get;set;}
    [JsonPropertyName("MFGTerritory")]public string MFGTerritory {get;set;}
}
