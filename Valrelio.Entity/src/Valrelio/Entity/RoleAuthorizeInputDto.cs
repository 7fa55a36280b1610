using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Grants a role its menus and buttons; both id lists may be null.
    /// </summary>
    public class RoleAuthorizeInputDto
    {
        /// <summary>
        /// 角色id
        /// </summary>
        public Guid? RoleID { get; set; }

        /// <summary>
        /// 菜单id集合
        /// </summary>
        public List<Guid?> MenuIds { get; set; }

        /// <summary>
        /// 按钮集合
        /// </summary>
        public List<Guid?> ActionIds { get; set; }
    }
}
