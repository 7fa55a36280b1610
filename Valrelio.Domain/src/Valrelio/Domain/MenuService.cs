/*
 * Stores and reads two navigation models: Menu rows, linked to a parent by ParentCode and carrying
 * MenuSub sub-pages, and Route rows, linked to a parent by ParentID and carrying MenuAction
 * operations. The Query methods build a Chloe IQuery from optional filters. The list, paging, tree
 * and code-allocation methods then order that query by code and materialize it. The tree builders
 * load every row, cut the list down by the current user's roles through UserRole, RoleMenu and
 * RoleAction, and group level-1 roots with their level-2 children. The save methods check the
 * input, load and track the existing row or create a new id, copy the input onto it and derive
 * Level from the parent link. The reorder methods swap the codes of two adjacent siblings inside a
 * transaction.
 */
using Chloe;
using TALVARIO.DB;
using TALVARIO.AutoMapper;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using TALVARIO.Util;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.InputDtos;

namespace Valrelio.Domain
{
    /// <summary>
    /// 数据库表【valrelio_menu】的数据库操作Service
    /// </summary>
    public class MenuService : AppServiceBase<Menu>, IMenuService
    {

        public CommonService commonService { get; set; }
        public RedisService redisService { get; set; }


        /// <summary>
        /// DbContext, which every method here uses, and _CurrentUser, which the tree builders read,
        /// are reached through the base class built from these arguments.
        /// </summary>
        public MenuService(IDbContext dbContext, IServiceProvider services) : base(dbContext, services) { }

        #region 查询方法

        /// <summary>
        /// 获取菜单列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<Menu> GetMenuList(MenuQuery query)
        {
            // The sort by MenuCode fixes sibling order, and ChangePosition depends on it: a menu's
            // position among its siblings is its index in this sorted list.
            return QueryMenu(query).OrderBy(a => a.MenuCode).ToList();
        }


        /// <summary>
        /// 获取菜单列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<RouteDto> GetRouteList(RouteQuery query)
        {
            // Rows are read as Route entities sorted by RouteCode and only then mapped to
            // RouteDto, so the sort runs in the database on entity columns.
            return QueryRoute(query).OrderBy(a => a.RouteCode).ToList().MapTo<List<RouteDto>>();
        }
        /// <summary>
        /// 菜单列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<Menu> GetMenuPageList(MenuQuery query)
        {
            // ToPageList takes its paging settings from the same query object that carries the
            // filters.
            var pageList = QueryMenu(query).OrderBy(a => a.MenuCode).ToPageList(query);

            PageResult<Menu> pageResult = new PageResult<Menu>();

            // The paged entity list is mapped into the empty PageResult created just above, so the
            // result keeps the items and whatever paging fields the mapping copies.
            pageList.MapTo<PageList<Menu>, PageResult<Menu>>(pageResult);

            return pageResult;

        }

        /// <summary>
        /// 菜单列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<RouteDto> GetRoutePageList(RouteQuery query)
        {
            var pageList = QueryRoute(query).OrderBy(a => a.RouteCode).ToPageList(query);

            PageResult<RouteDto> pageResult = new PageResult<RouteDto>();

            // This mapping also converts each Route entity into a RouteDto while it fills the page
            // result.
            pageList.MapTo<PageList<Route>, PageResult<RouteDto>>(pageResult);

            return pageResult;
        }


        /// <summary>
        /// 菜单查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IQuery<Menu> QueryMenu(MenuQuery query)
        {
            // Each filter below is applied only when its value is present, and the filters are
            // combined with AND. For example, a query with Title "User" and Level 2 matches
            // level-2 menus whose title contains "User". The query is returned without being run,
            // so callers can add ordering or paging before it executes.
            var dQuery = DbContext.Query<Menu>();

            if (!string.IsNullOrEmpty(query.Title))
            {
                dQuery = dQuery.Where(a => a.Title.Contains(query.Title));
            }
            // A Level that converts to 0 or less is treated as "any level", so new MenuQuery()
            // returns menus of every level.
            if (query.Level.ToInt32() > 0)
            {
                dQuery = dQuery.Where(a => a.Level == query.Level);
            }
            if (!string.IsNullOrEmpty(query.ParentCode))
            {
                dQuery = dQuery.Where(a => a.ParentCode == query.ParentCode);
            }


            return dQuery;
        }

        /// <summary>
        /// 菜单查询
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public IQuery<Route> QueryRoute(RouteQuery query)
        {
            var dQuery = DbContext.Query<Route>();

            // Same filter pattern as QueryMenu, except that the parent filter compares ParentID
            // and applies only when ParentId has a value.
            if (!string.IsNullOrEmpty(query.Title))
            {
                dQuery = dQuery.Where(a => a.Title.Contains(query.Title));
            }
            if (query.Level.ToInt32() > 0)
            {
                dQuery = dQuery.Where(a => a.Level == query.Level);
            }
            if (query.ParentId.HasValue)
            {
                dQuery = dQuery.Where(a => a.ParentID == query.ParentId);
            }

            return dQuery;
        }



        /// <summary>
        /// 获取后台使用的菜单组，专门给组件用的
        /// </summary>
        /// <param name="all">是否获取整个树不管权限</param>
        /// <returns></returns>
        public List<MenuNode> GetBKMenuNodes(bool all = false)
        {
            List<MenuNode> menuNodes = new List<MenuNode>();
            // Every menu is loaded first. The permission filter and the tree grouping both work on
            // this in-memory list.
            var list = GetMenuList(new MenuQuery());

            var uid = _CurrentUser?.UserID;
            var user = DbContext.Query<AdminUser>().FirstOrDefault(m => m.UserID == uid);

            // When no AdminUser row matches the current user, userType falls back to Admin, so the
            // role filter below still runs unless all is true.
            var userType = user == null ? (int)UserTypeEnum.Admin : user.UserType;
            //如果要控制菜单权限则使用这个
            if (!all && userType == (int)UserTypeEnum.Admin)
            {
                var userId = user?.UserID.ToGuid();
                // The role ids are collected first, and then every MenuID granted to any of those
                // roles. A menu stays in the list when at least one of the user's roles grants it.
                var roleIds = DbContext.Query<UserRole>().Where(a => a.UserID == userId).Select(a => a.RoleID).ToList();

                if (roleIds != null)
                {
                    var authorizeList = DbContext.Query<RoleMenu>().Where(a => roleIds.Contains(a.RoleID)).Select(a => a.MenuID).ToList();

                    if (authorizeList != null)
                    {
                        list = list.Where(a => authorizeList.Contains(a.MenuID)).ToList();
                    }
                }
            }

            // Only level-1 menus with a null or empty ParentCode become roots.
            var menus = list.Where(a => a.Level == 1 && string.IsNullOrEmpty(a.ParentCode)).OrderBy(a => a.MenuCode).ToList();

            // Every MenuSub row is loaded once. Each child menu is then given the rows whose
            // MenuID matches its own, which avoids one query per child.
            var subList = DbContext.Query<MenuSub>().ToList();

            menus.ForEach(a =>
            {
                var menuNode = new MenuNode()
                {
                    MainMenu = a,
                    ChildMenus = list.Where(p => p.ParentCode == a.MenuCode && p.Level == 2).OrderBy(p => p.MenuCode).ToList()
                };
                if (menuNode.ChildMenus.Any())
                {

                    menuNode.ChildMenus.ForEach(m =>
                    {
                        var list = subList.Where(s => s.MenuID == m.MenuID).ToList();
                        // SubList is set on the Menu objects held in list. These are the same
                        // instances that appear in ChildMenus.
                        m.SubList = list;
                    });
                }
                menuNodes.Add(menuNode);
            });

            return menuNodes;
        }


        public List<RouteNode> GetRouteNav(bool all = false)
        {
            List<RouteNode> routeNodes = new List<RouteNode>();
            var list = GetRouteList(new RouteQuery());

            // Every MenuAction is loaded. For restricted users this list is then narrowed to the
            // actions granted through RoleAction.
            var menuActionList = GetMenuActionList();

            var uid = _CurrentUser?.UserID;
            var user = DbContext.Query<AdminUser>().FirstOrDefault(m => m.UserID == uid);

            var userType = user == null ? (int)UserTypeEnum.Admin : user.UserType;
            //如果要控制菜单权限则使用这个
            if (!all && userType == (int)UserTypeEnum.Admin)
            {
                var userId = user?.UserID.ToGuid();
                var roleIds = DbContext.Query<UserRole>().Where(a => a.UserID == userId).Select(a => a.RoleID).ToList();

                if (roleIds != null)
                {
                    // A route is kept when its RouteID appears in the RouteID column of any
                    // RoleMenu row for the user's roles. Actions are kept when their ActionID is
                    // granted through RoleAction for those roles.
                    var authorizeList = DbContext.Query<RoleMenu>().Where(a => roleIds.Contains(a.RoleID)).Select(a => a.RouteID).ToList();
                    var actionIdList = DbContext.Query<RoleAction>().Where(a => roleIds.Contains(a.RoleID)).Select(a => a.ActionID).ToList();
                    menuActionList = menuActionList.Where(m => actionIdList.Contains(m.ActionID)).ToList();
                    if (authorizeList != null)
                    {
                        list = list.Where(a => authorizeList.Contains(a.RouteID)).ToList();
                    }
                }
            }

            // Roots are level-1 routes with no ParentID, taken in RouteCode order. Each one is
            // copied field by field into a RouteNode, and its level-2 children are attached after
            // that.
            list.Where(a => a.Level == 1 && a.ParentID == null).OrderBy(a => a.RouteCode).ToList().ForEach(a =>
            {
                var node = new RouteNode()
                {
                    RouteID = a.RouteID,
                    RouteCode = a.RouteCode,
                    Name = a.Name,
                    Title = a.Title,
                    Icon = a.Icon,
                    ParentCode = a.ParentCode,
                    ParentID = a.ParentID,
                    Level = a.Level,
                    Url = a.Url,
                    Ref = a.Ref,
                    ExpendIcon = a.ExpendIcon,
                    KeepAlive = a.KeepAlive,
                };

                list.Where(p => p.ParentID == a.RouteID && p.Level == 2).OrderBy(p => p.RouteCode).ToList().ForEach(l =>
                {
                    // A child whose Level equals RouteTypeEnum.Menu is skipped and is not added to
                    // Children.
                    if (l.Level == (int)RouteTypeEnum.Menu)
                    {
                        return;
                    }
                    var sub = l.MapTo<RouteChildrenDto>();
                    // Actions are attached to a child route by matching the action's MenuID
                    // against the route's RouteID. Only actions that survived the role filter
                    // above are included.
                    sub.RouteActions = menuActionList?.Where(r => r.MenuID == l.RouteID).ToList();
                    node.Children.Add(sub);
                });

                routeNodes.Add(node);

            });

            return routeNodes;
        }


        public List<Menu> GetMainMenu()
        {
            var list = GetMenuList(new MenuQuery() { Level = 1 });
            // The code is appended to the title, so a level-1 menu titled "System" with code "10"
            // is returned as "System【10】". The change is made to the loaded objects only, and no
            // save is called here.
            list.ForEach(a => a.Title = a.Title + "【" + a.MenuCode + "】");
            return list;
        }


        public List<RouteDto> GetMainRoute()
        {
            // The same title decoration applied to level-1 routes, using RouteCode.
            var list = GetRouteList(new RouteQuery() { Level = 1 });
            list.ForEach(a => a.Title = a.Title + "【" + a.RouteCode + "】");
            return list.MapTo<List<RouteDto>>();
        }

        /// <summary>
        /// Picks the lowest free code at one level of the menu tree and wraps it as { data = code
        /// }. With no parent, candidates come from RandomHandler.GetHundredArray(""). With a
        /// level-1 parent, candidates come from the array built on the parent's code. In both cases
        /// the codes already used at that level are removed, and the first remaining code in sorted
        /// order is taken. If every candidate is taken, code ends up null.
        /// </summary>
        public object GetMenuCode(string parentCode)
        {
            string code = "";
            if (string.IsNullOrEmpty(parentCode))
            {
                var usedCodes = RandomHandler.GetHundredArray("").ToList();

                var list = GetMenuList(new MenuQuery { Level = 1 });

                var currentMenuCodes = list.Select(a => a.MenuCode).ToList();

                code = usedCodes.Where(a => !currentMenuCodes.Contains(a))?.OrderBy(a => a).ToList()?.FirstOrDefault();

            }
            else
            {
                // When the parent code names a menu that is not level 1, the branch below is
                // skipped and code stays "".
                var currentMenu = DbContext.Query<Menu>().FirstOrDefault(a => a.MenuCode == parentCode);
                if (currentMenu.Level == 1)
                {
                    var usedCodes = RandomHandler.GetHundredArray(currentMenu.MenuCode).ToList();

                    var list = GetMenuList(new MenuQuery { Level = 2, ParentCode = currentMenu.MenuCode });

                    var currentMenuCodes = list.Select(a => a.MenuCode).ToList();

                    code = usedCodes.Where(a => !currentMenuCodes.Contains(a))?.OrderBy(a => a).ToList()?.FirstOrDefault();
                }
            }

            return new { data = code };

        }

        /// <summary>
        /// Allocates route codes the same way GetMenuCode allocates menu codes, but returns the
        /// bare string. SaveRoute calls it to give each new route its code.
        /// </summary>
        public string GetRouteCode(string parentCode)
        {
            string code = "";
            if (string.IsNullOrEmpty(parentCode))
            {
                var usedCodes = RandomHandler.GetHundredArray("").ToList();

                var list = GetRouteList(new RouteQuery { Level = 1 });

                var currentMenuCodes = list.Select(a => a.RouteCode).ToList();

                code = usedCodes.Where(a => !currentMenuCodes.Contains(a))?.OrderBy(a => a).ToList()?.FirstOrDefault();
            }
            else
            {
                var currentMenu = DbContext.Query<Route>().FirstOrDefault(a => a.RouteCode == parentCode);
                if (currentMenu.Level == 1)
                {
                    var usedCodes = RandomHandler.GetHundredArray(currentMenu.RouteCode).ToList();

                    var list = GetRouteList(new RouteQuery { Level = 2, ParentCode = currentMenu.RouteCode });

                    var currentMenuCodes = list.Select(a => a.RouteCode).ToList();

                    code = usedCodes.Where(a => !currentMenuCodes.Contains(a))?.OrderBy(a => a).ToList()?.FirstOrDefault();
                }
            }






            return code;

        }
        #endregion

        #region 增删改


        /// <summary>
        /// 根据菜单Id获取菜单
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public Menu GetMenu(Guid? menuID)
        {
            // An id that is null or empty is refused before any query runs.
            if (menuID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到菜单编码");
            }
            // If no menu matches the id, a Warning is raised.
            var menu = DbContext.Query<Menu>().FirstOrDefault(a => a.MenuID == menuID);
            if (menu == null)
            {
                throw new Warning("未查询到当前记录");
            }

            // The menu's MenuSub rows are attached as SubList, so the caller receives the menu
            // together with its sub-pages.
            var subPageList = DbContext.Query<MenuSub>().Where(a => a.MenuID == menuID).ToList();

            menu.SubList = subPageList;

            return menu;
        }

        /// <summary>
        /// 根据菜单Id获取菜单
        /// </summary>
        /// <param name="routeID"></param>
        /// <returns></returns>
        public RouteDto GetRoute(Guid? routeID)
        {
            // Only an empty id is checked here. The route row is mapped to a RouteDto as it is
            // found.
            if (routeID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到菜单编码");
            }

            return DbContext.Query<Route>().FirstOrDefault(a => a.RouteID == routeID).MapTo<RouteDto>();

        }


        /// <summary>
        /// 保存菜单
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveMenu(Menu model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }

            // MenuCode and Title are both required. MenuCode must also be unique, which each
            // branch below checks on its own.
            if (string.IsNullOrEmpty(model.MenuCode))
            {
                throw new Warning("请填写菜单编码");
            }

            if (string.IsNullOrEmpty(model.Title))
            {
                throw new Warning("请填写菜单标题");
            }

            var original = new Menu();

            var sqlAction = SQLAction.Insert;

            // A non-empty MenuID means update. The code must not belong to any other menu, and the
            // stored row is loaded and tracked so that Chloe's Update can work from its tracked
            // state. An empty id means insert, and the code must not exist at all.
            if (model.MenuID.ToGuid() != Guid.Empty)
            {
                if (DbContext.Query<Menu>().FirstOrDefault(a => a.MenuCode == model.MenuCode && a.MenuID != model.MenuID) != null)
                {
                    throw new Warning("菜单编码重复");
                }

                original = DbContext.Query<Menu>().FirstOrDefault(p => p.MenuID == model.MenuID);
                if (original == null)
                {
                    throw new Warning("未查询到当前记录");
                }

                DbContext.TrackEntity(original);

                sqlAction = SQLAction.Update;

            }
            else
            {
                if (DbContext.Query<Menu>().FirstOrDefault(a => a.MenuCode == model.MenuCode) != null)
                {
                    throw new Warning("菜单编码重复");
                }

                original = new Menu();

                original.MenuID = Guid.NewGuid();

            }


            // The submitted values are copied onto the loaded or new entity, so columns that the
            // form does not send keep their stored values on update.
            model.CopyObjToObj(original);

            // Level is always derived and never taken from the input: a non-empty ParentCode makes
            // the menu a SubMenu, and no ParentCode makes it a MainMenu.
            if (!string.IsNullOrEmpty(original.ParentCode))
            {

                original.Level = (int)MenuTypeEnum.SubMenu;
            }
            else
            {

                original.Level = (int)MenuTypeEnum.MainMenu;
            }
            if (sqlAction == SQLAction.Insert)
            {
                DbContext.Insert(original);
            }
            else
            {
                DbContext.Update(original);
            }



            // The existing sub-page ids are read before any inserts, so the sub-pages inserted
            // below are never caught by the delete step.
            var currentSubIds = DbContext.Query<MenuSub>().Where(a => a.MenuID == original.MenuID).Select(a => a.SubID).ToList();

            if (model.SubList.IsListEmpty())
            {
                model.SubList = new List<MenuSub>();
            }
            // Sub-pages that arrive with a SubID are treated as existing rows to update. Those
            // without one are new rows that get a fresh id and this menu's MenuID.
            var list = model.SubList.Where(a => a.SubID.HasValue).ToList();

            var newList = model.SubList.Where(a => !a.SubID.HasValue).ToList();


            if (newList.Any())
            {
                foreach (var item in newList)
                {
                    item.SubID = Guid.NewGuid();
                    item.MenuID = original.MenuID;
                    DbContext.Insert(item);
                }
            }

            if (list.Any())
            {
                list.ForEach(item =>
                {
                    DbContext.Update(item);
                });
            }

            var newIds = list.Select(a => a.SubID).ToList();

            // Stored sub-pages left out of the submitted list are deleted. For example, if the
            // database holds A and B and the model sends A (with its id) plus one new entry, then
            // A is updated, the new entry is inserted and B is removed. An empty or null SubList
            // deletes all of them.
            var delIds = currentSubIds.Except(newIds);

            if (delIds.Any())
            {
                DbContext.Delete<MenuSub>(a => delIds.Contains(a.SubID));
            }

            return "保存成功";
        }

        /// <summary>
        /// 保存路由
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveRoute(RouteDto model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }

            if (string.IsNullOrEmpty(model.Title))
            {
                throw new Warning("请填写菜单标题");
            }

            var original = new Route();

            var sqlAction = SQLAction.Insert;

            if (model.RouteID.ToGuid() != Guid.Empty)
            {
                // Route uniqueness is checked by Title, not by code: an update may not reuse
                // another route's title, and an insert may not reuse any title.
                if (DbContext.Query<Route>().FirstOrDefault(a => a.Title == model.Title && a.RouteID != model.RouteID) != null)
                {
                    throw new Warning("菜单标题重复");
                }

                original = DbContext.Query<Route>().FirstOrDefault(p => p.RouteID == model.RouteID);
                if (original == null)
                {
                    throw new Warning("未查询到当前记录");
                }

                DbContext.TrackEntity(original);

                sqlAction = SQLAction.Update;

            }
            else
            {
                if (DbContext.Query<Route>().FirstOrDefault(a => a.Title == model.Title) != null)
                {
                    throw new Warning("菜单标题重复");
                }

                original = new Route();

                // A new route gets its code from GetRouteCode. Under a parent, the parent's
                // RouteCode is also stored as ParentCode. Without a parent, the code is allocated
                // among the top-level codes.
                if (model.ParentID.HasValue)
                {
                    var parent = DbContext.Query<Route>().FirstOrDefault(a => a.RouteID == model.ParentID);
                    original.ParentCode = parent.RouteCode;
                    original.RouteCode = GetRouteCode(parent.RouteCode);
                }
                else
                {
                    original.RouteCode = GetRouteCode(null);
                }

                original.RouteID = Guid.NewGuid();

            }


            model.CopyObjToObj(original);

            // A null or true EnableApiCache is stored as 1, and only an explicit false is stored
            // as 0.
            original.EnableApiCache = (model.EnableApiCache != false) ? 1 : 0;

            // Level follows ParentID in the same way that SaveMenu derives it from ParentCode.
            if (original.ParentID.HasValue)
            {

                original.Level = (int)MenuTypeEnum.SubMenu;
            }
            else
            {

                original.Level = (int)MenuTypeEnum.MainMenu;
            }

            if (sqlAction == SQLAction.Insert)
            {
                DbContext.Insert(original);
            }
            else
            {
                DbContext.Update(original);
            }
            return "保存成功";
        }


        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public string DelMenu(Guid? menuID)
        {
            if (menuID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到菜单ID");
            }

            var menu = DbContext.Query<Menu>().FirstOrDefault(a => a.MenuID == menuID);
            // When the id matches a menu, every row whose MenuCode equals its code or whose
            // ParentCode equals it is deleted. That removes the menu and its direct children.
            // Sub-pages are deleted only for the given menu id, so the children's MenuSub rows are
            // not touched here.
            var menuCode = menu?.MenuCode;
            if (!string.IsNullOrEmpty(menuCode))
            {
                DbContext.Delete<Menu>(a => a.MenuCode == menuCode || a.ParentCode == menuCode);
            }
            DbContext.Delete<MenuSub>(a => a.MenuID == menuID);



            return "删除成功";
        }


        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="routeID"></param>
        /// <returns></returns>
        public string DelRoute(Guid? routeID)
        {
            if (routeID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到菜单ID");
            }

            // Only the route with this id is deleted. Child routes and MenuAction rows are not
            // touched here.
            var menu = DbContext.Query<Route>().FirstOrDefault(a => a.RouteID == routeID);
            DbContext.Delete<Route>(a => a.RouteID == routeID);
            return "删除成功";
        }

        public string ChangePosition(string menuCode, int direction = 0)
        {
            if (direction == 0)
            {
                throw new Warning("未获取到操作标识");
            }
            // The parent code is derived from the menu's own code, and the siblings are the
            // level-2 menus under that parent, in MenuCode order.
            var parentCode = menuCode.SubStr(2);

            var list = GetMenuList(new MenuQuery { Level = 2, ParentCode = parentCode });

            var menuCodes = list.Select(a => a.MenuCode).ToList();

            var index = menuCodes.IndexOf(menuCode);

            var maxIndex = menuCodes.Count - 1;

            // Direction 1 moves the menu up and 2 moves it down. A code that is not in the sibling
            // list is refused.
            if (index < 0 || (direction == 1 && index == 0) || (index == maxIndex && direction == 2))
            {
                throw new Warning("当前操作不允许");
            }
            else
            {
                // If direction is neither 1 nor 2, no neighbour is chosen, anotherMenuCode stays
                // empty and the method falls through to the failure message.
                var anotherMenuCode = "";

                if (direction == 1)
                {
                    var newIndex = index - 1;
                    anotherMenuCode = menuCodes[newIndex];
                }
                else if (direction == 2)
                {
                    var newIndex = index + 1;
                    anotherMenuCode = menuCodes[newIndex];
                }


                if (StringExt.IsNotEmpty(anotherMenuCode))
                {
                    // Swapping the two codes goes through a temporary code so the same code is
                    // never held by two rows at once. The three updates run in one transaction and
                    // target the two menus by id.
                    var currentMenuId = list.First(a => a.MenuCode == menuCode).MenuID;
                    var anotherMenuId = list.First(a => a.MenuCode == anotherMenuCode).MenuID;
                    DbContext.Session.BeginTransaction();
                    try
                    {
                        DbContext.Update<Menu>(a => a.MenuID == currentMenuId, a => new Menu() { MenuCode = "9999" });
                        DbContext.Update<Menu>(a => a.MenuID == anotherMenuId, a => new Menu() { MenuCode = menuCode });
                        DbContext.Update<Menu>(a => a.MenuID == currentMenuId, a => new Menu() { MenuCode = anotherMenuCode });
                        DbContext.Session.CommitTransaction();
                    }
                    catch
                    {
                        // Any failure in the three updates rolls back the whole swap, and the
                        // exception is then rethrown to the caller.
                        if (DbContext.Session.IsInTransaction)
                        {
                            DbContext.Session.RollbackTransaction();
                        }
                        throw;
                    }

                    return "顺序调整成功";
                }
            }
            return "顺序调整失败";
        }


        public string NewChangePosition(Guid? routeID, Guid? parentId, MenuMoveDirectionEnum direction = 0)
        {
            // routeID must be present, and direction must be Up or Down. Anything else is refused
            // before the database is touched.
            if (StringExt.IsEmpty(routeID))
            {
                throw new Warning("未获取到菜单ID");
            }
            if (direction == 0)
            {
                throw new Warning("未获取到操作标识");
            }
            if (direction != MenuMoveDirectionEnum.Up && direction != MenuMoveDirectionEnum.Down)
            {
                throw new Warning("操作标识不正确");
            }

            try
            {
                // The siblings are the level-2 routes under parentId in RouteCode order. The route
                // must be among them, otherwise a Warning reports that it is not under this
                // parent.
                var list = GetRouteList(new RouteQuery { Level = 2, ParentId = parentId });

                var currentRoute = list.FirstOrDefault(a => a.RouteID == routeID);
                if (currentRoute == null)
                {
                    throw new Warning("该二级菜单不在此一级菜单之下");
                }

                var routeCodes = list.Select(a => a.RouteCode).ToList();

                var index = list.IndexOf(currentRoute);

                var maxIndex = routeCodes.Count - 1;

                if ((direction == MenuMoveDirectionEnum.Up && index == 0) || (index == maxIndex && direction == MenuMoveDirectionEnum.Down))
                {
                    throw new Warning("当前操作不允许");
                }
                else
                {

                    // The neighbour is the entry at index plus the direction's integer value,
                    // taken from the same ordered sibling list.
                    var anotherRoute = list[index + direction.ToInt()];

                    DbContext.Session.BeginTransaction();


                    // Both new codes are read from the in-memory list captured before the
                    // transaction, so the second update is not affected by the first one. The two
                    // rows simply exchange RouteCode values.
                    DbContext.Update<Route>(a => a.RouteID == currentRoute.RouteID, a => new Route() { RouteCode = anotherRoute.RouteCode });
                    DbContext.Update<Route>(a => a.RouteID == anotherRoute.RouteID, a => new Route() { RouteCode = currentRoute.RouteCode });

                }
                DbContext.Session.CommitTransaction();

                return "顺序调整成功";
            }
            catch (Exception)
            {
                // A Warning raised before BeginTransaction also reaches this handler. The rollback
                // runs only when a transaction is open, and the exception is always rethrown.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }

                throw;
            }
            finally
            {
                // The session is disposed after every call, whether the swap succeeded or failed.
                DbContext.Session.Dispose();
            }

        }

        #endregion

        #region 操作管理


        /// <summary>
        /// 获取新的操作Code
        /// </summary>
        /// <returns></returns>
        public object GetNewActionCode()
        {
            // A new Guid wrapped as { data = ... }, in the same response shape GetMenuCode uses.
            return new
            {
                data = Guid.NewGuid()
            };
        }

        /// <summary>
        /// 保存菜单操作
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public Guid? SaveMenuAction(Guid? id, MenuActionInputDto model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }

            if (string.IsNullOrEmpty(model.ActionName))
            {
                throw new Warning("请填写操作名称");
            }

            var original = new MenuAction();

            var sqlAction = SQLAction.Insert;

            // A non-empty id means update of the stored action. Otherwise a new action is created
            // with a fresh ActionID and the current local time as CreateTime.
            if (id.ToGuid() != Guid.Empty)
            {
                original = DbContext.Query<MenuAction>().FirstOrDefault(p => p.ActionID == id);
                if (original == null)
                {
                    throw new Warning("未查询到当前记录");
                }

                DbContext.TrackEntity(original);

                sqlAction = SQLAction.Update;
            }
            else
            {
                original = new MenuAction();

                original.ActionID = Guid.NewGuid();

                original.CreateTime = DateTime.Now;


                // For new actions only, the name must be unused by any action that has a
                // non-default RouteID or MenuID equal to the one submitted.
                if (DbContext.Query<MenuAction>().FirstOrDefault(a => a.ActionName == model.ActionName && ((a.RouteID != default && a.RouteID == model.RouteID) || (a.MenuID != default && a.MenuID == model.MenuID))) != null)
                {
                    throw new Warning("当前操作名称已使用");
                }
            }


            // The input DTO is mapped onto the tracked or new entity. On insert the id and
            // creation time were set beforehand, so the mapping fills in the remaining columns.
            model.MapTo<MenuActionInputDto, MenuAction>(original);
            if (model.MenuID.HasValue)
            {
                original.RouteID = model.MenuID;
            }
            else
            {
                original.MenuID = model.RouteID;
            }
            if (sqlAction == SQLAction.Insert)
            {
                DbContext.Insert(original);
            }
            else
            {
                DbContext.Update(original);
            }

            // The caller receives the saved action's id, which is the newly generated one on
            // insert.
            return original.ActionID;
        }

        /// <summary>
        /// 获取菜单操作列表
        /// </summary>
        /// <param name="menuID"></param>
        /// <returns></returns>
        public List<MenuAction> GetMenuActionList(Guid? menuID = default)
        {
            var list = new List<MenuAction>();

            var query = DbContext.Query<MenuAction>();
            // A null or empty menuID returns every action. Otherwise only the actions whose MenuID
            // matches are returned.
            if (menuID.ToGuid() != Guid.Empty)
            {
                list = query.Where(a => a.MenuID == menuID).ToList();
            }
            else
            {
                list = query.ToList();
            }

            return list;
        }
        /// <summary>
        /// 获取菜单操作列表
        /// </summary>
        /// <param name="routeID"></param>
        /// <returns></returns>
        public List<MenuAction> GetRouteActionList(Guid? routeID = default)
        {
            var list = new List<MenuAction>();

            var query = DbContext.Query<MenuAction>();
            // Same as GetMenuActionList, but the filter is on RouteID.
            if (routeID.ToGuid() != Guid.Empty)
            {
                list = query.Where(a => a.RouteID == routeID).ToList();
            }
            else
            {
                list = query.ToList();
            }

            return list;
        }



        /// <summary>
        /// 删除菜单操作
        /// </summary>
        /// <param name="actionID"></param>
        /// <returns></returns>
        public string DelMenuAction(Guid? actionID)
        {
            if (actionID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到操作ID");
            }

            // The delete runs by id without a prior lookup, so an id that matches nothing still
            // reports success.
            DbContext.Delete<MenuAction>(a => a.ActionID == actionID);
            return "删除成功";
        }
    }

    #endregion
}
