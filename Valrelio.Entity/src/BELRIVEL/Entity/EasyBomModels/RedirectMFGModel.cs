/*
 * JSON shape with one string property, bound to the exact key MFG.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity.EasyBomModels;

public class RedirectMFGModel
{
    [JsonPropertyName("MFG")]
    public string MFG { get; set; }
}
