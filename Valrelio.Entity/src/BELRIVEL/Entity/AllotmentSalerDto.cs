using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 分配业务员Dto
	/// </summary>
	public class AllotmentSalerDto
	{
		/// <summary>
		/// 客户负责人Id
		/// </summary>
		public Guid? CustomSalerID { get; set; }

		/// <summary>
		/// 联系人负责人Id
		/// </summary>
		public Guid? ContactSalerID { get; set; }
	}
}
