/*
 * Pairs a category with its parent, giving both display names and both StandCategory names.
 */
namespace BELRIVEL.Entity;

public class FatherSonCategory
{
    public string ParentCategoryName { get; set; }
    public string CategoryName { get; set; }
    public string StandCategory { get; set; }
    public string ParentStandCategory { get; set; }
}
