/*
 * Category request with keyword, category, parent, manufacturer ID list, IsPrecise and attribute
 * filters; it is AttributeSyncParameter without AttrName.
 */
namespace BELRIVEL.Entity;

public class CategorySyncParameter
{
    public string KeyWord { get; set; }
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public List<int> MFGID { get; set; }
    public bool? IsPrecise { get; set; }
    public List<AttributeRequestModel> Attributes { get; set; }
}
