using System;

namespace BELRIVEL.Entity
{
	/// <summary>
	/// 购物车添加Dto
	/// </summary>
	public class ShopCartInputDto
	{
		/// <summary>
		/// 主键
		/// </summary>
		public int? ProductID { get; set; }

		/// <summary>
		/// 型号
		/// </summary>
		public string PartNo { get; set; }

		/// <summary>
		/// 品牌
		/// </summary>
		public string MFG { get; set; }

		/// <summary>
		/// 购物车详情Id（更改库存接口,获取BomDtlId参数主键）
		/// </summary>
		public Guid? DtlID { get; set; }

		/// <summary>
		/// 订购数量
		/// </summary>
		public int OrderQty { get; set; }

		/// <summary>
		/// 备货临时表Id
		/// </summary>
		public Guid? TempCartID { get; set; }
	}
}
