/*
 * A coupon's code, name, description and allowance amount, which may be null.
 */
namespace Valrelio.Entity
{
    public class CouponOutputDto
    {
        public string CouponCode { get; set; }
        public string CouponName { get; set; }
        public string Description { get; set; }
        public decimal? Allowance { get; set; }
    }



}
