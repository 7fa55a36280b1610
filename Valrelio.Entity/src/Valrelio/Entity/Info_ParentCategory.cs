/*
 * Parent category with ID, name, a nullable long Number and an optional description;
 * Info_CategoryDetail embeds it.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class Info_ParentCategory
{
    public int? CategoryID { get; set; }
    public string CategoryName { get; set; }
    public long? Number { get; set; }

    /// <summary>
    /// 分类描述
    /// </summary>
    public string? Description { get; set; }
}
