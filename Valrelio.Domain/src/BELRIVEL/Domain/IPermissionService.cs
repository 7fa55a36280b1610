/*
 * Contract for permission records: listing with an optional type filter, menu permissions, add,
 * update, delete by id, and reordering through a map from id to order.
 */
using BELRIVEL.Entity;
using System.Collections.Generic;

namespace BELRIVEL.Domain
{
    public interface IPermissionService : IAppService
    {
        List<Entity.Sys_Permission> GetList(PermissionType? type = null);
        List<Entity.Sys_Permission> GetPermissionMenus();

        void Add(Entity.AddPermissionInput input);
        void Update(Entity.UpdatePermissionInput input);
        void DeleteById(string id);
        void UpdateOrder(Dictionary<string, int> orderInfo);
    }
}
