namespace BELRIVEL.Entity
{
	/// <summary>
	/// 产品分类输出Dto
	/// </summary>
	public class CategoryOutputDto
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
		/// 详情
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// 产品数量
		/// </summary>
		public int GoodsCount { get; set; }

		/// <summary>
		/// 父节点Id
		/// </summary>
		public int ParentID { get; set; }

		/// <summary>
		/// 父节点名称
		/// </summary>
		public string ParentName { get; set; }

		/// <summary>
		/// 父节点自定义名称
		/// </summary>
		public string ParentCustomName { get; set; }

		/// <summary>
		/// 父节点地址
		/// </summary>
		public string ParentLinkUrl { get; set; }
	}
}
