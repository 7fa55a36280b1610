/*
 * Coupon plus its CouponLink list, which Chloe does not map.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CouponEx : Coupon
    {
        [NotMapped]
        public List<CouponLink> CouponLinkList { get; set; }
    }
}
