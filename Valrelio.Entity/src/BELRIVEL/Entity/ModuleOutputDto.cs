using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 模块输出Dto
	/// </summary>
	public class ModuleOutputDto
	{
		/// <summary>
		/// 模块Id
		/// </summary>
		public int ModuleID { get; set; }

		/// <summary>
		/// Title
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// 图片链接
		/// </summary>
		public string PicUrl { get; set; }

		/// <summary>
		/// 链接
		/// </summary>
		public string LinkUrl { get; set; }

		/// <summary>
		/// 产品数据
		/// </summary>
		public List<ProductEx> ProductList { get; set; }
	}
}
