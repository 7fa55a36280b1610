/*
 * Serves organization records through the shared base service: listing them with an optional name
 * filter or by id, adding, updating and deleting them through base helpers, and reading or
 * replacing each organization's permission rows. Permission sets are replaced as a whole, never
 * merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public class OrgService : AppServiceBase<Sys_Org>, IOrgService
    {
        public OrgService(IDbContext dbContext, IServiceProvider services) : base(dbContext, services)
        {

        }

        public List<Sys_Org> GetList(string keyword = "")
        {
            var query = Query.FilterDeleted<Sys_Org>();

            // An empty keyword, the default, applies no name filter and returns every row that
            // FilterDeleted lets through.
            if (keyword.IsNotNullOrEmpty())
            {
                query = query.Where(a => a.Name.Contains(keyword));
            }

            return query.ToList();
        }

        public void Add(AddOrgInput input)
        {
            InsertFromDto(input);
        }

        public void Update(UpdateOrgInput input)
        {
            UpdateFromDto(input);
        }

        public void Delete(string id, string operatorId)
        {
            SoftDelete(id, operatorId);
        }

        public List<Sys_OrgPermission> GetPermissions(string orgId)
        {
            return DbContext.Query<Sys_OrgPermission>().Where(t => t.OrgId == orgId).ToList();
        }

        public void SetPermission(string orgId, List<string> permissionList)
        {
            orgId.NotNullOrEmpty();

            // Each entry gets its own new snowflake id, so duplicate permission ids in the list
            // become separate rows.
            var roleAuths = permissionList.Select(a => new Sys_OrgPermission
            {
                Id = IdHelper.CreateStringSnowflakeId(),
                OrgId = orgId,
                PermissionId = a
            }).ToList();

            // Delete and insert share one transaction, so a failed insert leaves the old set in
            // place; an empty list just clears the organization's permissions.
            DbContext.UseTransaction(() =>
            {
                DbContext.Delete<Sys_OrgPermission>(a => a.OrgId == orgId);
                DbContext.InsertRange(roleAuths);
            });
        }

        public List<Sys_OrgType> GetOrgTypes()
        {
            return DbContext.Query<Sys_OrgType>().ToList();
        }

        public List<Sys_Org> GetListById(List<string> ids)
        {
            // An empty id list returns a new empty list without querying.
            if (ids.Count == 0)
            {
                return new List<Sys_Org>();
            }
            // Ids that match no row are skipped, and the result follows query order, not the order
            // of ids.
            return Query.FilterDeleted<Sys_Org>().Where(a => ids.Contains(a.Id)).ToList();
        }
    }
}
