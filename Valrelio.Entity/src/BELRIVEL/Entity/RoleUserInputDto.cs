using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 角色-用户Dto
	/// </summary>
	public class RoleUserInputDto
	{
		/// <summary>
		/// 用户Id集合
		/// </summary>
		public List<Guid?> UserIds { get; set; }

		/// <summary>
		/// 角色Id
		/// </summary>
		public Guid? RoleID { get; set; }
	}
}
