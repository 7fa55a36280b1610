using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 厂商输出Dto
	/// </summary>
	public class ManufacturerDto
	{
		/// <summary>
		/// 厂商Id
		/// </summary>
		public int? MfgID { get; set; }

		/// <summary>
		/// 厂商名称
		/// </summary>
		public string MfgName { get; set; }

		/// <summary>
		/// 厂商商标
		/// </summary>
		public string CMFG { get; set; } = string.Empty;

		/// <summary>
		/// 索引
		/// </summary>
		public string Index { get; set; } = string.Empty;

		/// <summary>
		/// 商品数量
		/// </summary>
		public int? GoodsCount { get; set; }

		/// <summary>
		/// 英文名称
		/// </summary>
		public string EnName { get; set; }

		/// <summary>
		/// 图片
		/// </summary>
		public string Image { get; set; } = string.Empty;

		/// <summary>
		/// WebSite
		/// </summary>
		public string WebSite { get; set; } = string.Empty;

		/// <summary>
		/// 隐藏状态：1是隐藏，0不隐藏
		/// </summary>
		public int IsHide { get; set; } = 0;

		/// <summary>
		/// 是否有货
		/// </summary>
		public int IsInStock { get; set; } = 1;

		/// <summary>
		/// 自定义名称
		/// </summary>
		public string CustomName { get; set; } = string.Empty;

		public int OldMfgId { get; set; }
	}

	/// <summary>
	/// 更新厂商输入Dto
	/// </summary>
	public record UpdateManufacturerInStockDto(int Id, int? IsInStock, int? IsHide);
}
