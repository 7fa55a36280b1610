namespace BELRIVEL.Entity
{
	/// <summary>
	/// 厂商输出Dto
	/// </summary>
	public class ManufacturerOutputDto
	{
		/// <summary>
		/// 厂商Id
		/// </summary>
		public int MfgID { get; set; }

		/// <summary>
		/// 厂商名称
		/// </summary>
		public string MfgName { get; set; }

		/// <summary>
		/// 厂商自定义名称
		/// </summary>
		public string CustomName { get; set; }

		/// <summary>
		/// 厂商产品数
		/// </summary>
		public int GoodsCount { get; set; }

		/// <summary>
		/// Logo地址
		/// </summary>
		public string Image { get; set; }
	}
}
