/*
 * Second-level route carrying the menu actions beneath it.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class RouteChildrenDto : Route
    {
        public List<MenuAction> RouteActions { get; set; }
    }
}
