using System;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 更新推广类型的Dto
	/// </summary>
	public class TManufacturerUpdateIDto : ValidationModel
	{
		/// <summary>
		/// 站点
		/// </summary>
		[Required(ErrorMessage = "请选择所属站点")]
		public string Type { get; set; }
	}
}
