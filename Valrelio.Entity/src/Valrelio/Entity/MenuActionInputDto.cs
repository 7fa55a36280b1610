using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Links a button to a menu and a route; both Guid ids are nullable.
    /// </summary>
    public class MenuActionInputDto
    {
        /// <summary>
        /// 按钮编号
        /// </summary>
        public string ActionCode { get; set; }

        /// <summary>
        /// 按钮名
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// 菜单ID
        /// </summary>
        public Guid? MenuID { get; set; }

        /// <summary>
        /// 路由ID
        /// </summary>
        public Guid? RouteID { get; set; }
    }
}
