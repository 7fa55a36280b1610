/*
 * Extends a route with child entries, so routes can nest as a tree.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 路由节点，包含子路由列表
    /// </summary>
    public class RouteNode : Route
    {
        /// <summary>
        /// Starts as an empty list, so children can be added without a null check.
        /// </summary>
        public List<RouteChildrenDto> Children { get; set; } = new List<RouteChildrenDto>();
    }
}
