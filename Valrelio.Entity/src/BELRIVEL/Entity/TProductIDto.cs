using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 产品添加推广产品的Dto
	/// </summary>
	public class TProductIDto : ValidationModel
	{
		/// <summary>
		/// 所属站点
		/// </summary>
		[Required(ErrorMessage = "请选择所属站点")]
		public string OwnSite { get; set; }

		/// <summary>
		/// 平台
		/// </summary>
		[Required(ErrorMessage = "请选择推广平台")]
		public string Platform { get; set; }
	}
}
