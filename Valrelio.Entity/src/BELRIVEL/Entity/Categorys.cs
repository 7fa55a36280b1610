/*
 * A category with its Number count and one level of children held as Info_ChildCategorie items.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class Categorys
{
    public int? CategoryID { get; set; }
    public long? Number { get; set; }
    public string CategoryName { get; set; }
    public List<Info_ChildCategorie> ChildCategories { get; set; }
}
