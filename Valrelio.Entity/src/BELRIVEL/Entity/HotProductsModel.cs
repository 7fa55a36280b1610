/*
 * A list of HotProductsDto items plus one PrefixImg string.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class HotProductsModel
{
    public List<HotProductsDto> HotProducts { get; set; }
    public string PrefixImg { get; set; }
}
