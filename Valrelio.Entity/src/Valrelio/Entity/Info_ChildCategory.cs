/*
 * Child category row with parent ID and name, StandCategory and a nullable Number;
 * Info_AllCategory and Info_CategoryDetail both list it.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class Info_ChildCategory
{
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public string StandCategory { get; set; }

    public string? ParentCategory { get; set; }
    public string CategoryName { get; set; }
    public int? Number { get; set; }
}
