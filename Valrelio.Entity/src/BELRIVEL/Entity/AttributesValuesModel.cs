/*
 * One attribute value and its nullable 64-bit count.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class AttributesValuesModel
{
    public long? Number { get; set; }
    public string Value { get; set; }
}
