/*
 * Link row joining a user to a role by string IDs; the Guid-keyed UserRole entity is a separate
 * type.
 */
namespace Valrelio.Entity;
public class Sys_UserRole
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string RoleId { get; set; }
}
