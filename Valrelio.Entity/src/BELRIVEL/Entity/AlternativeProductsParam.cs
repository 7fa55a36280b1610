/*
 * Paged request for a part's alternatives, using the same facet lists as
 * AlternativeFilterItemsParam but without CurrentFilterItems.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class AlternativeProductsParam
{ 
    [JsonPropertyName("PID")]public int? PID {get;set;}
    [JsonPropertyName("Alternative_MFG")]public List<string> Alternative_MFG {get;set;}
    [JsonPropertyName("Package")]public List<string> Package {get;set;}
    [JsonPropertyName("AlternativeExplanation")]public List<string> AlternativeExplanation {get;set;}
    [JsonPropertyName("LifeCycle")]public List<string> LifeCycle {get;set;}
    [JsonPropertyName("OverallRisk")]public List<string> OverallRisk {get;set;}
    [JsonPropertyName("MFGTerritory")]public List<string> MFGTerritory {get;set;}
    /// <summary>
    /// PageIndex and PageSize are nullable and have no defaults here, so an absent value arrives as
    /// null and the consumer must choose the paging.
    /// </summary>
    [JsonPropertyName("PageIndex")]public int? PageIndex {get;set;}
    [JsonPropertyName("PageSize")]public int? PageSize {get;set;}
}
