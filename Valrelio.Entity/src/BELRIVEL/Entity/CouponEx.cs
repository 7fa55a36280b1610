/*
 * Coupon extended with its coupon links, which are kept out of Chloe's mapping.
 */
using System.Collections.Generic;
using Chloe.Annotations;
namespace BELRIVEL.Entity
{
    public class CouponEx : Coupon
    {
        [NotMapped]
        public List<CouponLink> CouponLinkList { get; set; }
    }
}
