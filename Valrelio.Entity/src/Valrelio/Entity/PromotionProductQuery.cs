namespace Valrelio.Entity
{
	/// <summary>
	/// 促销产品分页查询参数
	/// </summary>
	public class PromotionProductQuery : BaseQuery
	{
		/// <summary>
		/// 产品ID
		/// </summary>
		public int? PID { get; set; }

		/// <summary>
		/// 营销活动类型
		/// </summary>
		public int? ActivityType { get; set; }

		/// <summary>
		/// Optional text filters for promotion products.
		/// </summary>
		public string PartNo { get; set; }

		public string MFG { get; set; }

		public string Category { get; set; }
	}
}
