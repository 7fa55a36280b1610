/*
 * Coupon paging query filtered by code, name and a nullable integer type.
 */
namespace Valrelio.Entity
{
	/// <summary>
	/// 优惠支付码分页查询
	/// </summary>
	public class CouponQuery : BaseQuery
	{
		public string CouponCode { get; set; }

		public string CouponName { get; set; }

		public int? CouponType { get; set; }
	}
}
