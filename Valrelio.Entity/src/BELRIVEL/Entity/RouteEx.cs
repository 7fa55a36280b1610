/*
 * Route extended with a list of child routes named ChildRem.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class RouteEx : Route
    {
        public List<Route> ChildRem { get; set; }
    }
}
