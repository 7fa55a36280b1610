/*
 * Child category ID, name and ParentID; not the same type as Info_ChildCategory.
 */
namespace Valrelio.Entity;

public class Info_ChildCategorie
{
    public int? CategoryID { get; set; }

    public string CategoryName { get; set; }
    public int? ParentID { get; set; }
}
