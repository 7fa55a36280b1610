/*
 * Contract for role management: listing roles by an optional keyword, simple role models, add,
 * update, delete with an operator id, and reading or replacing a role's permissions.
 */
using System.Collections.Generic;

namespace BELRIVEL.Domain
{
    public interface IOldRoleService : IAppService
    {
        List<Entity.Sys_Role> GetRoles(string keyword = "");
        List<Entity.SimpleRoleModel> GetSimpleModels();
        void Add(Entity.AddRoleInput input);
        void Update(Entity.UpdateRoleInput input);
        void Delete(string roleId, string operatorId);
        List<Entity.Sys_Role> GetList(string keyword = "");
        List<Entity.Sys_RolePermission> GetPermissions(string id);
        void SetPermission(string id, List<string> permissionList);
    }
}
