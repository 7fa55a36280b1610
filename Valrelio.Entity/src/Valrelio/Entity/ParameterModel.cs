/*
 * A named parameter with a nullable count and its list of values.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class ParameterModel
{
    public string Name { get; set; }
    public long? Number {get;set;}
    public List<AttributesValuesModel> Values { get; set; }

}
