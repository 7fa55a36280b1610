/*
 * Builds the home page model from Redis-cached lists, coupon, product and article services and a
 * random slice of region products; it also serves part-number autocomplete, a JSON site config and
 * page-visit logging. GetHomeModel pools products from popular categories, featured and hot-sales
 * lists so their related data is processed in one HandleData call. Visit records are indexed in
 * Elasticsearch through the shared NEST client.
 */
using Chloe;
using Nest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.Entity.APIModels;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using BELRIVEL.Entity;
using Valrelio.Entity.Dtos;

namespace BELRIVEL.Domain
{
    public class HomeService : AppServiceBase, IHomeService
    {
        public CommonService _commonService { get; set; }
        public ArticleService articleService { get; set; }
        public CouponService _couponService { get; set; }
        public ProductService _productService { get; set; }
        public CrawlerService _crawlerService { get; set; }

        /// <summary>
        /// 取首页视图模型
        /// </summary>
        /// <returns></returns>
        public async Task<HomeViewModel> GetHomeModel()
        {
            var model = new HomeViewModel();
            //热门种类关联的商品集合,小区域使用-》前端使用
            var productSize = new List<ProductEx>();
            //热门种类
            model.PopularCategoryList = RedisCacheUtil.Get<List<CustomCategoryEx>>("PopularCategorys");
            if (!model.PopularCategoryList.IsListEmpty())
            {
                // Each product gets its category's name as ParentCategory; the Select changes the
                // items in place, and ToList rebuilds the list before it is pooled.
                foreach (var category in model.PopularCategoryList)
                {
                    if (category.ProductList.IsListEmpty() == false)
                    {
                        category.ProductList = category.ProductList.Select(a =>
                        {
                            a.ParentCategory = category.CategoryName;
                            return a;
                        }).ToList();
                        productSize.AddRange(category.ProductList);
                    }
                }
            }

            //优惠券集合
            model.CouponList = _couponService.GetCouponList(5);
            //特价商品,小区域使用->前端使用
            model.FeaturedProductList = _productService.GetFeaturedProductList(50);
            if (!model.FeaturedProductList.IsListEmpty())
            {
                productSize.AddRange(model.FeaturedProductList);
            }

            //热门制造商,小区域使用->前端使用
            model.MfgList = RedisCacheUtil.Get<List<ManufacturerEx>>("FeaturedBrands");
            //最热销商品集合,小区域使用->前端使用
            model.HotSalesProductList = _productService.GetHotSalesProductList(30);
            if (!model.HotSalesProductList.IsListEmpty())
            {
                productSize.AddRange(model.HotSalesProductList);
            }
            //处理商品关联数据
            if (!productSize.IsListEmpty()) _productService.HandleData(productSize, true, true, true);
            model.ArticleList = this.articleService.GetHandPickArticleList(6).Result;
            // Loads every RegionProduct row into memory and picks a random window of up to 270
            // from it.
            var data = await DbContext.Query<RegionProduct>().ToListAsync();
            var random = new Random();
            // The start index falls below count minus 270, so the window fits inside the data; for
            // example, with 1000 rows it starts somewhere in 0 to 729. With 270 rows or fewer,
            // Next(0, 0) returns 0 and all rows are used.
            var skipIndex = random.Next(0, Math.Max(0, data.Count - 270));
            var list = data.Skip(skipIndex).Take(270).ToList();
            var productEx = list.MapTo<List<ProductEx>>();
            foreach (var item in productEx) { item.ProductUrl = UrlHandler.GetUrl(item, LinkLocation.ProductDetail, "", ""); }
            // The window is split into three groups of up to 90, each shuffled by ordering on new
            // GUIDs. If fewer than 270 rows exist, the later groups come out shorter or empty.
            model.EuropeSearchList = productEx.Skip(0).Take(90).OrderBy(a => Guid.NewGuid()).ToList();
            model.AsiaSearchList = productEx.Skip(90).Take(90).OrderBy(a => Guid.NewGuid()).ToList();
            model.NorthAmericaSearchList = productEx.Skip(180).OrderBy(a => Guid.NewGuid()).Take(90).ToList();
            return model;
        }

        /// <summary>
        /// PartName自动匹配
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public async Task<AutocompleteViewModel> Autocomplete(string keyword)
        {
            var result = new AutocompleteViewModel();
            // Lookup needs at least three characters after trimming: "ab " trims to length 2 and
            // returns the model with no part numbers.
            if (keyword.ToStringHasNull().Trim().Length >= 3)
            {
                var productList = await _productService.AutoPart(keyword, false, false, false, 10);
                result.PartNoList = productList.Select(a => a.PartNo).ToList();
            }



            return result;
        }

        /// <summary>
        /// 获取站点配置文件
        /// </summary>
        /// <returns></returns>
        public object GetMaps()
        {
            // Reads /lang/maps.json from the server path and returns it untyped, so callers get
            // whatever structure the file holds.
            return JsonHelper.Deserialize<object>(FileHelper.GetFileStr(HttpContextBase.MapPath("/lang/maps.json"), false));
        }

        /// <summary>
        /// 添加网站请求数(访问量)
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task AddPageRequest(PageRequestDto dto)
        {
            // The IP helper can return a comma-separated chain, and only its first entry is kept.
            var ip = IPHelper.GetTrueIP().Split(',')[0];
            string gatewayIPStr = string.Empty;
            //如果是ipv4，去掉最后两段ip
            if (IPCheck.IsIPV4(ip))
            {
                gatewayIPStr = ip.Substring(0, ip.LastIndexOf('.'));
                gatewayIPStr = gatewayIPStr.Substring(0, gatewayIPStr.LastIndexOf('.'));
            }
            var userAgent = this.UserAgent;
            var now = DateTime.Now;
            var model = new AccessRecord()
            {
                Vti = string.Empty,
                IP = ip,
                Url = dto.Url,
                UserAgent = userAgent,
                CreateTime = now,
                Date_IP_UserAgent = now.ToString("yyyyMMdd") + "#" + ip + "#" + userAgent,
                Session = Md5Handler.MD5(ip + dto.Url + now.ToString("yyyyMMdd HH:mm:ss"), "UTF-8")
            };
            await CommonHandler.client.IndexAsync(model, a => a.Index("accessrecordindex"));
        }
    }
}
