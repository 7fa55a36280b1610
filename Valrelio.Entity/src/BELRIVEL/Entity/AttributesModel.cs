/*
 * Single attribute name and value pair, with no sort or type data.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class AttributesModel
{
    public string AttributeName{get;set;}
    public string AttributeValue{get;set;}
}
