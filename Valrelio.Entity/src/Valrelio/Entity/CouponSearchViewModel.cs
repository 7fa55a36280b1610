/*
 * Coupon list page data; Pager and CouponList are fields created at construction, while
 * RedirectUrl is a property.
 */
using Valrelio.Model.PagerModel;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CouponSearchViewModel
    {

        public Pager Pager = new Pager();
        
        public List<Coupon> CouponList = new List<Coupon>();

        public string RedirectUrl { get; set; }
    }
}
