/*
 * Pairs one nullable role ID with a list of user IDs, each of which may be null.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class RoleUserInputDto
    {
        /// <summary>
        /// 用户ID集合
        /// </summary>
        public List<Guid?> UserIds { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public Guid? RoleID { get; set; }
    }
}
