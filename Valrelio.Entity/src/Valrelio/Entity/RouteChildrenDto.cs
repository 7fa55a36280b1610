/*
 * Route with the MenuAction list attached to it.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class RouteChildrenDto : Route
    {
        /// <summary>
        /// 子路由动作集合
        /// </summary>
        public List<MenuAction> RouteActions { get; set; }
    }
}
