/*
 * All categories plus a nullable 64-bit ResultCount for the whole list.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Info_AllCategoryModel
{
    public List<Info_AllCategory> Info_AllCategories { get; set; }
    public Int64? ResultCount { get; set; }
}
