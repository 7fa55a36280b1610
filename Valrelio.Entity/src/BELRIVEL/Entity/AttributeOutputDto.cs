using System.Collections.Generic;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 基本属性输出Dto
	/// </summary>
	public class AttributeOutputDto
	{
		/// <summary>
		/// 属性名
		/// </summary>
		public string AttributeName { get; set; }

		/// <summary>
		/// 属性值
		/// </summary>
		public string AttributeValue { get; set; }

		/// <summary>
		/// 排序
		/// </summary>
		public int? Sort { get; set; }

		/// <summary>
		/// 产品数量
		/// </summary>
		public int? GoodsCount { get; set; }

		/// <summary>
		/// 该属性下的其它属性取值
		/// </summary>
		public List<AttributeValueOutputDto> List { get; set; }

		/// <summary>
		/// 是否重要
		/// </summary>
		public bool? IsImportant { get; set; } = false;

		/// <summary>
		/// 属性值(当前产品筛选中，已筛选出来的属性值列表)
		/// </summary>
		public List<string> FilterAttributeValues { get; set; }
	}

	/// <summary>
	/// 基本属性值输出Dto
	/// </summary>
	public class AttributeValueOutputDto
	{
		/// <summary>
		/// 值名
		/// </summary>
		public string V { get; set; }
	}
}
