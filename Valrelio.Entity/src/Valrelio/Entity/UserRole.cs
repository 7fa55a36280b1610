/*
 * Link between a user and a role, keyed by its own URID; unlike Sys_UserRole, every ID here is a
 * Guid.
 */
using Chloe.Annotations;
namespace Valrelio.Entity;

[Table(Name = "UserRole")]
public class UserRole
{
    /// <summary>
    /// 用户角色ID
    /// </summary>
    [Column(IsPrimaryKey = true)]
    public Guid URID { get; set; }

    /// <summary>
    /// 用户ID
    /// </summary>
    public Guid? UserID { get; set; }
    /// <summary>
    /// 角色ID
    /// </summary>
    public Guid? RoleID { get; set; }
}
