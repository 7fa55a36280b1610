/*
 * Attribute query by keyword, category and manufacturer ID; Attributes maps each name to one
 * value, unlike the value lists in AttributeRequestModel.
 */
namespace BELRIVEL.Entity;

public class AttributesParameters
{
    public string KeyWord { get; set; }
    public List<string> AttributesNames { get; set; }
    public int? CategoryID { get; set; }
    public int? MFGID { get; set; } 
    public Dictionary<string, string> Attributes { get; set; }
}
