/*
 * Child category with its parent's ID and name, a StandCategory, a display name and a nullable
 * count, the last two of which Info_ChildCategorie lacks.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Info_ChildCategory
{
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public string StandCategory { get; set; }
    public string ParentCategory { get; set; }
    public string CategoryName { get; set; }
    public int? Number { get; set; }
}
