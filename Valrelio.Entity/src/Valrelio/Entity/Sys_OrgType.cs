/*
 * Organisation type with an integer Id and a nullable ParentId; null means no parent.
 */
namespace Valrelio.Entity;
public class Sys_OrgType
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int? ParentId { get; set; }
}
