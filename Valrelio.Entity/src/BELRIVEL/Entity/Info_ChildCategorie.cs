/*
 * Child category with a nullable ID, a name and a ParentID, used in Categorys.ChildCategories.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Info_ChildCategorie
{
    public int? CategoryID { get; set; }

    public string CategoryName { get; set; }
    public int? ParentID { get; set; }
    
}
