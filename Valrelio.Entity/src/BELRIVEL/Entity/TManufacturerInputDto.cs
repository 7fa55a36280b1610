using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 品牌信息的输入输出Dto
	/// </summary>
	public class TManufacturerInputDto
	{
		/// <summary>
		/// 厂商/品牌（OLD库存用，新库存请用ManufacturerDto）
		/// </summary>
		public string MFG { get; set; }

		/// <summary>
		/// 1：推广站点；2：推广产品
		/// </summary>
		public int? Type { get; set; }
	}
}
