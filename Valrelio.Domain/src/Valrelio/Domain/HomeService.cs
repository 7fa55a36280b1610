/*
 * Builds the data for the home page and serves two small lookups. GetHomeModel fills a
 * HomeViewModel from Redis entries, the coupon, product and article services, and a random sample
 * of region products. Products from popular categories, the featured list and the hot-sales list
 * are gathered into one list and passed together to _productService.HandleData. Autocomplete
 * returns part numbers for longer keywords, and GetMaps reads a JSON file under /lang. The service
 * properties are set from outside and must be assigned before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using TALVARIO.Util;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    /// <summary>
    /// 首页业务处理类
    /// </summary>
    public class HomeService : AppServiceBase, IHomeService
    {
        /// <summary>
        /// 通用业务处理类
        /// </summary>
        public CommonService _commonService
        {
            get;
            set;
        }

        public ArticleService articleService
        {
            get;
            set;
        }

        /// <summary>
        /// 优惠券业务处理类
        /// </summary>
        public CouponService _couponService
        {
            get;
            set;
        }

        /// <summary>
        /// 产品业务处理类
        /// </summary>
        public ProductService _productService
        {
            get;
            set;
        }


        
        public async Task Test()
        {
        }
        

        public async Task<HomeViewModel> GetHomeModel()
        {
            var model = new HomeViewModel();
            
            // Collects every product shown in the category, featured and hot-sales sections so
            // that HandleData runs once over all of them.
            var list = new List<ProductEx>();
            //Popular Category产品
            model.PopularCategoryList = RedisHelper.Get<List<CustomCategoryEx>>("PopularCategorys");
            if (!model.PopularCategoryList.IsListEmpty())
            {
                foreach (var category in model.PopularCategoryList)
                {
                    if (category.ProductList.IsListEmpty()) continue;
                    // Each product from a Redis category is tagged with that category's name
                    // before it joins the shared list.
                    category.ProductList.ForEach(a => a.ParentCategory = category.CategoryName);
                    list.AddRange(category.ProductList);
                }
            }
            //优惠券
            model.CouponList = _couponService.GetCouponList(5);
            //Featured产品
            model.FeaturedProductList = _productService.GetFeaturedProductList(20);
            if (!model.FeaturedProductList.IsListEmpty())
            {
                list.AddRange(model.FeaturedProductList);
            }

            //品牌 Featured Brands
            model.MfgList = RedisHelper.Get<List<ManufacturerEx>>("FeaturedBrands");
            //HOT产品
            model.HotSalesProductList = _productService.GetHotSalesProductList(6);
            if (!model.HotSalesProductList.IsListEmpty())
            {
                list.AddRange(model.HotSalesProductList);
            }

            if (!list.IsListEmpty())
            {
                // Skipped when all three sources are empty, so HandleData is never called with an
                // empty list.
                _productService.HandleData(list);
            }
            //新闻
            model.ArticleList = articleService.GetArticleByType("", 6, 3);

            //亚洲、欧洲、北美洲各站点可售产品SEARCH展示
            var regProduct = await DbContext.Query<RegionProduct>().OrderBy(a => Guid.NewGuid()).Take(270).ToListAsync();
            // The rows come from a query ordered by Guid.NewGuid, so each call takes up to 270
            // region products in random order and gives each one a product-detail URL.
            var regionProducts = regProduct.MapTo<List<ProductEx>>();
            foreach (var item in regionProducts)
            {
                item.ProductUrl = UrlHandler.GetUrl(item, LinkLocation.ProductDetail);
            }
            // The sample is split into consecutive slices of 90. For example, 200 rows give Europe
            // 90, Asia 90 and North America 20, and fewer than 91 rows leave Asia and North
            // America empty.
            model.EuropeSearchList = regionProducts.Skip(0).Take(90).ToList();
            model.AsiaSearchList = regionProducts.Skip(90).Take(90).ToList();
            model.NorthAmericaSearchList = regionProducts.Skip(180).Take(90).ToList();
            return model;
        }

        /// <summary>
        /// 自动搜索
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <returns></returns>
        public async Task<AutocompleteViewModel> Autocomplete(string keyword)
        {

            var result = new AutocompleteViewModel();
            // Keywords shorter than three characters after trimming skip the part lookup, and the
            // empty model is returned.
            if (keyword.ToStringHasNull().Trim().Length >= 3)
            {
                //获取自动搜索的料号信息
                var plist = await _productService.AutoPart(keyword);

                result.PartNoList = plist.Select(a => a.PartNo).ToList();
            }
            return result;
        }

        /// <summary>
        /// 获取公司地址对应的网站
        /// </summary>
        /// <returns></returns>
        public object GetMaps()
        {
            // Resolves /lang/maps.json to a server path, reads it and returns it deserialized as
            // an untyped object.
            return HttpContextBase.MapPath("/lang/maps.json").GetFileStr(false).Deserialize<object>();
        }
    }
}
