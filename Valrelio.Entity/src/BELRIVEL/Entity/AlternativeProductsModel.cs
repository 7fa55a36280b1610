/*
 * One page of AlternativeProduct rows with total pages and items; both counts are nullable, so a
 * missing value serializes as null, not zero.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class AlternativeProductsModel
{
    [JsonPropertyName("TotalPage")]public int? TotalPage {get;set;}   
    [JsonPropertyName("TotalNumber")]public int? TotalNumber {get;set;}
    [JsonPropertyName("AlternativeProducts")]public List<AlternativeProduct> AlternativeProducts {get;set;}
    
}
