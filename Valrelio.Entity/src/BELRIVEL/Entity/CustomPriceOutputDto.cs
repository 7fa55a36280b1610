using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 客户自定义价格输出Dto
	/// </summary>
	public class CustomPriceOutputDto
	{
		/// <summary>
		/// 价格步阶
		/// </summary>
		public List<AbstractPrice> PriceList { get; set; }

		/// <summary>
		/// 客户自定义价格
		/// </summary>
		public CustomPrice CustomPrice { get; set; }
	}

	/// <summary>
	/// 编辑上下架修改库存Dto
	/// </summary>
	public class MarkEnabledInputDto
	{
		/// <summary>
		/// 产品Id
		/// </summary>
		public int? productId { get; set; }

		/// <summary>
		/// 是否启用
		/// </summary>
		public bool? IsEnabled { get; set; }
	}

	/// <summary>
	/// 批量编辑上下架修改库存Dto
	/// </summary>
	public class MarkEnabledListInputDto
	{
		/// <summary>
		/// 产品Id集合
		/// </summary>
		public List<int?> productIds { get; set; }

		/// <summary>
		/// 是否启用
		/// </summary>
		public bool? IsEnabled { get; set; }
	}
}
