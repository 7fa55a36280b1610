/*
 * Link row joining a user to a permission by string IDs.
 */
namespace Valrelio.Entity;
public class Sys_UserPermission
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string PermissionId { get; set; }
}
