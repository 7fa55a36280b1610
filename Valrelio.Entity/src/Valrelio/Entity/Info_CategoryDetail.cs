/*
 * Category page payload: aggregated MFG counts, child categories, products, an optional image
 * prefix and the parent category.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class Info_CategoryDetail
{

    public List<Info_AggregateMfg> Mfgs { get; set; }

    public List<Info_ChildCategory> Categories { get; set; }

    public List<Info_Products> Products { get; set; }

    public string? PrefixImg { get; set; }

    public Info_ParentCategory Info_ParentCategory { get; set; }

}
