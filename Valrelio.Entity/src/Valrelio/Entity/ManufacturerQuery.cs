namespace Valrelio.Entity
{
	/// <summary>
	/// 厂商模型分页查询参数
	/// </summary>
	public class ManufacturerQuery : BaseQuery
	{
		/// <summary>
		/// 首字母
		/// </summary>
		public string Index { get; set; }

		/// <summary>
		/// 厂商名称
		/// </summary>
		public string MfgName { get; set; }

		/// <summary>
		/// 自定义名称
		/// </summary>
		public string CustomName { get; set; }

		/// <summary>
		/// 是否有库存
		/// </summary>
		public int? IsInStock { get; set; }

		/// <summary>
		/// 是否隐藏
		/// </summary>
		public int? IsHide { get; set; }
	}
}
