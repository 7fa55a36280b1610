/*
 * Top category with its StandCategory, child categories and a 64-bit TotalCount;
 * Info_AllCategoryModel holds a list of these.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Info_AllCategory
{
    public int? CategoryID { get; set; }
    public string StandCategory { get; set; }
    public string CategoryName { get; set; }
    public List<Info_ChildCategory> Info_ChildCategories { get; set; }
    public Int64? TotalCount { get; set; }
}
