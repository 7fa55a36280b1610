using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 修改推广产品的Dto
	/// </summary>
	public class TProductUpdateIDto : TProductIDto
	{
		/// <summary>
		/// 是否选中：true：标识添加，false：删除
		/// </summary>
		[Required(ErrorMessage = "请选择是否选中还是移除推广产品")]
		public bool? IsSelected { get; set; }
	}
}
