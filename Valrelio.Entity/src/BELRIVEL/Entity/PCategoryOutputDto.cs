using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 父类目录输出Dto
	/// </summary>
	public class PCategoryOutputDto
	{
		/// <summary>
		/// 分类Id
		/// </summary>
		public int? CategoryID { get; set; }

		/// <summary>
		/// 分类名称
		/// </summary>
		public string CategoryName { get; set; }

		/// <summary>
		/// 分类自定义名称
		/// </summary>
		public string CustomName { get; set; }

		/// <summary>
		/// 分类地址
		/// </summary>
		public string LinkUrl { get; set; }

		/// <summary>
		/// 概述
		/// </summary>
		public string OverView { get; set; }

		/// <summary>
		/// 视频链接
		/// </summary>
		public string VideoUrl { get; set; }

		/// <summary>
		/// 分类描述
		/// </summary>
		public string Description { get; set; } = "";

		/// <summary>
		/// 图标地址
		/// </summary>
		public string IconPath { get; set; }

		/// <summary>
		/// 产品数量
		/// </summary>
		public int GoodsCount { get; set; }

		/// <summary>
		/// 子类列表
		/// </summary>
		public List<CategoryOutputDto> ChildList { get; set; }
	}
}
