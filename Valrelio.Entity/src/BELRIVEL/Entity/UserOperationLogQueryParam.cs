using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 用户日志查询Dto
	/// </summary>
	public class UserOperationLogQueryParam : BaseQuery
	{
		/// <summary>
		/// 用户Ids
		/// </summary>
		public List<Guid?> UserIds { get; set; }
	}
}
