using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 角色分配权限Dto
	/// </summary>
	public class RoleAuthorizeInputDto
	{
		/// <summary>
		/// 角色Id
		/// </summary>
		public Guid? RoleID { get; set; }

		/// <summary>
		/// Menu权限Id集合
		/// </summary>
		public List<Guid?> MenuIds { get; set; }

		/// <summary>
		/// Action权限Id集合
		/// </summary>
		public List<Guid?> ActionIds { get; set; }
	}
}
