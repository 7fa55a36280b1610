/*
 * Route with one extra level of child routes held in ChildRem.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class RouteEx : Route
    {
        /// <summary>
        /// 孩子中的孩子
        /// </summary>
        public List<Route> ChildRem { get; set; }
    }
}
