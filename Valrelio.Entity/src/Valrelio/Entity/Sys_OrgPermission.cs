/*
 * Link row joining an organisation to a permission by string IDs.
 */
namespace Valrelio.Entity;
public class Sys_OrgPermission
{
    public string Id { get; set; }
    public string OrgId { get; set; }
    public string PermissionId { get; set; }
}
