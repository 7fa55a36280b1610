namespace BELRIVEL.Entity
{
	/// <summary>
	/// 折扣码输出Dto
	/// </summary>
	public class CouponOutputDto
	{
		/// <summary>
		/// 折扣码
		/// </summary>
		public string CouponCode { get; set; }

		/// <summary>
		/// 名称
		/// </summary>
		public string CouponName { get; set; }

		/// <summary>
		/// 描述
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// 优惠
		/// </summary>
		public decimal? Allowance { get; set; }
	}
}
