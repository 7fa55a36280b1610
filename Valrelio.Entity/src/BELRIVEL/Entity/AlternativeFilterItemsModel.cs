/*
 * Carries one filter-item string for alternative-part filtering.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class AlternativeFilterItemsModel
{
    [JsonPropertyName("FilterItem")]public string FilterItem {get;set;}
}
