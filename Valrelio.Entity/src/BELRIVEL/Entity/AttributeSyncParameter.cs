/*
 * Attribute request: keyword, category, parent, a list of manufacturer IDs, an IsPrecise flag,
 * attribute filters, and an AttrName string.
 */
namespace BELRIVEL.Entity;

public class AttributeSyncParameter
{
    public string KeyWord { get; set; }
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public List<int> MFGID { get; set; }
    public bool? IsPrecise { get; set; }
    public List<AttributeRequestModel> Attributes { get; set; }
    public string AttrName { get; set; }
}
