/*
 * Top of a three-level route tree; Children starts as an empty list, never null.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class RouteNode : Route
    {
        public List<RouteChildrenDto> Children { get; set; } = new List<RouteChildrenDto>();
    }
}
