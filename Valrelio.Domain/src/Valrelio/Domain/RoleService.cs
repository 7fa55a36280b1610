/*
 * Manages roles and what each role is allowed to do. It lists and pages roles, reads, saves and
 * deletes single roles, and builds a checkbox tree of routes, pages and actions whose selected
 * flags come from the RoleMenu and RoleAction rows. It replaces those rows wholesale when
 * permissions are saved. For admin users, it flags who holds a role and syncs the UserRole rows by
 * difference. GetRoleAuthorize relies on the settable _menuService property and the admin listings
 * rely on _userService, so both must be assigned before those calls.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{
    public class RoleService : AppServiceBase<Role>, IRoleService
    {
        public MenuService _menuService { get; set; }
        public UserService _userService { get; set; }
        /// <summary>
        /// Filters by exact role name only when one is given, sorts newest first, pages using the
        /// values carried by query, then copies the page into a PageResult through MapTo.
        /// </summary>
        public PageResult<Role> GetList(RoleQuery query)
        {
            var sql = DbContext.Query<Role>();
            if (!string.IsNullOrEmpty(query.RoleName))
            {
                sql = sql.Where(a => a.RoleName == query.RoleName);
            }
            sql = sql.OrderByDesc(a => a.CreateTime);
            var list = sql.ToPageList(query);
            var result = new PageResult<Role>();
            list.MapTo(result);
            return result;
        }

        public List<Role> GetDeptRoleList(Guid? deptID)
        {
            List<Role> list = new List<Role>();
            // An ID that converts to Guid.Empty skips the query and returns the empty list, so
            // callers always get a list rather than null.
            if (deptID.ToGuid() != Guid.Empty)
            {
                list = DbContext.Query<Role>().Where(a => a.DeptID == deptID).ToList();
            }
            return list;
        }

        public Role GetRole(Guid? roleID)
        {
            // Both an empty ID and a missing row throw Warning, so a successful call never returns
            // null.
            if (roleID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            var model = DbContext.Query<Role>().FirstOrDefault(a => a.RoleID == roleID);
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            return model;
        }

        /// <summary>
        /// Works as an upsert: a non-empty RoleID loads and updates that row (throwing if it is
        /// gone), while an empty one creates a row with a fresh Guid and the current time. Only
        /// RoleName, Remark and DeptID are taken from the input, so an existing row keeps its
        /// CreateTime.
        /// </summary>
        public Guid SaveRole(Role role)
        {
            if (role == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            Role entity = null;
            SQLAction action = SQLAction.Insert;
            if (role.RoleID.ToGuid() != Guid.Empty)
            {
                entity = DbContext.Query<Role>().FirstOrDefault(p => p.RoleID == role.RoleID);
                if (entity == null)
                    throw new Warning("未查询到当前记录");

                action = SQLAction.Update;
            }
            else
            {
                entity = new Role();
                // The ID is generated here rather than by the database, which is why it can be
                // returned right after Insert.
                entity.RoleID = Guid.NewGuid();
                entity.CreateTime = DateTime.Now;
            }
            entity.RoleName = role.RoleName;
            entity.Remark = role.Remark;
            entity.DeptID = role.DeptID;
            if (action == SQLAction.Insert)
                DbContext.Insert(entity);
            else
                DbContext.Update(entity);

            return entity.RoleID;
        }

        public string DeleteRole(Guid? roleID)
        {
            if (roleID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // There is no existence check, so an ID with no matching row still yields the success
            // text.
            DbContext.Delete<Role>(a => a.RoleID == roleID);
            return "删除成功";
        }

        /// <summary>
        /// Builds a three-level tree. Top-level routes are always unselected, child pages are
        /// selected when their RouteID is among the role's menu IDs, and action leaves, marked
        /// IsAction, are selected when their ActionID is among the role's action IDs. The role's
        /// menu and action IDs are each read once up front and then matched in memory.
        /// </summary>
        public List<TreeModel> GetRoleAuthorize(Guid? roleID)
        {
            List<TreeModel> treeModel = new List<TreeModel>();
            List<RouteNode> navs = _menuService.GetRouteNav(true);
            //获取所有菜单动作
            var allMenuActions = _menuService.GetMenuActionList();
            //获取角色菜单
            List<Guid?> roleMenus = DbContext.Query<RoleMenu>().Where(a => a.RoleID == roleID).Select(a => a.MenuID).ToList();
            //获取角色动作
            List<Guid?> roleActions = DbContext.Query<RoleAction>().Where(a => a.RoleID == roleID).Select(a => a.ActionID).ToList();
            foreach (var item in navs)
            {
                TreeModel node = new TreeModel()
                {
                    id = item.RouteID.ToString(),
                    text = item.Title,
                    state = new TreeState()
                    {
                        opened = true,
                        selected = false
                    },
                    children = new List<TreeModel>()
                };

                //页面
                var children = item.Children;
                foreach (var child in children)
                {
                    TreeModel tree = new TreeModel()
                    {
                        id = child.RouteID.ToString(),
                        text = child.Title,
                        icon = "iconfont icon-index",
                        state = new TreeState()
                        {
                            opened = true,
                            selected = roleMenus.Contains(child.RouteID)
                        },
                        children = new List<TreeModel>()
                    };
                    //设置动作菜单
                    var actions = allMenuActions.Where(action => action.MenuID == child.RouteID);
                    // A page with no actions keeps an empty children list rather than null.
                    if (actions.Any())
                    {
                        foreach (var action in actions)
                        {
                            TreeModel actionNode = new TreeModel()
                            {
                                id = action.ActionID?.ToString(),
                                text = action.ActionName,
                                icon = "iconfont icon-index",
                                IsAction = true,
                                state = new TreeState()
                                {
                                    opened = true,
                                    selected = roleActions.Contains(action.ActionID)
                                },
                            };
                            tree.children.Add(actionNode);
                        }
                    }

                    node.children.Add(tree);
                }
                treeModel.Add(node);
            }

            return treeModel;
        }

        /// <summary>
        /// Replaces the role's permissions rather than merging them, and it throws if the role ID
        /// is empty or unknown. Both lists must be non-null, and an empty list clears that kind of
        /// permission. For example, a role holding menus A and B saved with [B, C] ends up with
        /// rows for B and C only.
        /// </summary>
        public void SaveRoleAuthorize(Guid? roleID, List<Guid?> menuIDs, List<Guid?> actionIds)
        {
            if (roleID.ToGuid() == Guid.Empty)
            {
                throw new Warning("角色ID不能为空");
            }
            if (DbContext.Query<Role>().FirstOrDefault(p => p.RoleID == roleID) == null)
                throw new Warning("查不到此角色");

            // All old rows are deleted before inserting, so menuIDs must be the complete set. Each
            // row stores the same ID as both MenuID and RouteID.
            DbContext.Delete<RoleMenu>(a => a.RoleID == roleID);
            menuIDs.ForEach(a =>
            {
                RoleMenu roleMenu = new RoleMenu()
                {
                    ID = Guid.NewGuid(),
                    RoleID = roleID.ToGuid(),
                    MenuID = a,
                    RouteID = a
                };
                DbContext.Insert(roleMenu);
            });

            // Actions follow the same delete-then-insert pattern, and each new row is stamped with
            // the current time.
            DbContext.Delete<RoleAction>(a => a.RoleID == roleID);
            actionIds.ForEach(a =>
            {
                RoleAction roleMenu = new RoleAction()
                {
                    ID = Guid.NewGuid(),
                    RoleID = roleID.ToGuid(),
                    ActionID = a,
                    CreateTime = DateTime.Now
                };
                DbContext.Insert(roleMenu);
            });
        }

        /// <summary>
        /// Loads every admin user matching query, then sets HasRole for each one whose UserID has a
        /// UserRole row for this role.
        /// </summary>
        public List<AdminUser> GetAdminList(Guid? roleID, UserQuery query)
        {
            var users = _userService.QueryAdmin(query).ToList();
            List<Guid?> roleUsers = DbContext.Query<UserRole>().Where(a => a.RoleID == roleID).Select(a => a.UserID).ToList();
            users.ForEach(a => a.HasRole = roleUsers.Contains(a.UserID) ? true : false);
            return users;
        }

        public PageResult<AdminUser> GetAdminPageList(Guid? roleID, UserQuery query)
        {
            // Paging is applied before the flags are set, so only the users on the current page
            // are marked, checked against the role's full user list.
            var users = _userService.QueryAdmin(query).ToPageList(query);
            List<Guid?> roleUsers = DbContext.Query<UserRole>().Where(a => a.RoleID == roleID).Select(a => a.UserID).ToList();
            users.ForEach(a => a.HasRole = roleUsers.Contains(a.UserID) ? true : false);
            var result = new PageResult<AdminUser>();
            users.MapTo(result);
            return result;
        }

        /// <summary>
        /// Syncs membership by difference after validating the role. A null or empty list removes
        /// every user from the role. Otherwise, new IDs are inserted, IDs no longer listed are
        /// deleted, and IDs in both lists are left alone. For example, existing [U1, U2] with input
        /// [U2, U3] inserts U3 and deletes U1.
        /// </summary>
        public void SaveRoleUser(List<Guid?> userIds, Guid? roleID)
        {
            if (roleID.ToGuid() == Guid.Empty)
            {
                throw new Warning("角色ID不能为空");
            }
            if (DbContext.Query<Role>().FirstOrDefault(p => p.RoleID == roleID) == null)
                throw new Warning("查不到此角色");
            if (userIds == null || !userIds.Any())
            {
                DbContext.Delete<UserRole>(a => a.RoleID == roleID);
                return;
            }

            // The current members are snapshotted once, and both loops below compare against this
            // snapshot.
            List<Guid?> originalUsers = DbContext.Query<UserRole>().Where(a => a.RoleID == roleID).Select(a => a.UserID).ToList();
            userIds.ForEach(a =>
            {
                if (!originalUsers.Contains(a))
                {
                    UserRole model = new UserRole()
                    {
                        URID = Guid.NewGuid(),
                        RoleID = roleID.ToGuid(),
                        UserID = a
                    };
                    DbContext.Insert(model);
                }
            });

            originalUsers.ForEach(a =>
            {
                if (!userIds.Contains(a))
                {
                    DbContext.Delete<UserRole>(ur => ur.RoleID == roleID && ur.UserID == a);
                }
            });
        }
    }
}
