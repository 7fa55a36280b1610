/*
 * Three URL strings: the CAD models, the symbol image and the footprint image.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class CADModel
{
    public string CADModelsUrl { get; set; }
    public string SymbolImageUrl { get; set; }
    public string FootprintImageUrl { get; set; }
}
