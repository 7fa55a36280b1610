/*
 * Category under a manufacturer, with its parent's ID and name, a StandCategoryName, a display
 * name and a nullable count.
 */
namespace BELRIVEL.Entity;

public class Info_MfgCategorys
{
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public string StandCategoryName { get; set; }
    public string CategoryName { get; set; }
    public string ParentName { get; set; }
    public int? Number { get; set; }
}
