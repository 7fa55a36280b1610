/*
 * Category page payload: manufacturer counts, child categories, products, PrefixImg and the parent
 * category.
 */
namespace BELRIVEL.Entity;

public class Info_CategoryDetail
{
    public List<Info_AggregateMfg> Mfgs { get; set; }
    public List<Info_ChildCategory> Categories { get; set; }
    public List<Info_Products> Products { get; set; }
    public string PrefixImg { get; set; }
    public Info_ParentCategory Info_ParentCategory { get; set; }
}
