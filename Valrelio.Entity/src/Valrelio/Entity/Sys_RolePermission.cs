/*
 * Link row joining a role to a permission, all keys held as strings.
 */
namespace Valrelio.Entity;
public class Sys_RolePermission
{
    public string Id { get; set; }
    public string RoleId { get; set; }
    public string PermissionId { get; set; }
}
