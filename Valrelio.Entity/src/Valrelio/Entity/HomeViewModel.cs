/*
 * Collects the home page content: popular categories, coupons, featured and hot-selling products,
 * manufacturers and articles, plus separate product lists for Europe, Asia and North America
 * searches.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class HomeViewModel
    {
        public List<CustomCategoryEx> PopularCategoryList { get; set; }
        public List<Coupon> CouponList { get; set; }
        public List<ProductEx> FeaturedProductList { get; set; }
        public List<ManufacturerEx> MfgList { get; set; }
        public List<ProductEx> HotSalesProductList { get; set; }
        public List<ArticleEx> ArticleList { get; set; }

        public List<ProductEx> EuropeSearchList { get; set; }

        public List<ProductEx> AsiaSearchList { get; set; }

        public List<ProductEx> NorthAmericaSearchList { get; set; }

    }
}
