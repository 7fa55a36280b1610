/*
 * Builds one page of up to 500 product-index entries for an index value, keeping only products
 * whose ID leaves remainder 0, 1 or 2 when divided by a divisor shared through Redis. Each entry
 * gets a product-detail link, and a pager is filled from the paged query. Page numbers above 150
 * or beyond the page count set a redirect to page 1.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Web;

namespace Valrelio.Domain
{
    public class ProductIndexService : AppServiceBase, IProductIndexService
    {
        public ProductIndexSearchViewModel GetProductIndexPageList(ProductIndexQuery query)
        {
            var result = new ProductIndexSearchViewModel();

            // The caller's page size is overridden, so every page holds 500 rows.
            query.Size = 500;

            //禁止分页页码过大 避免影响数据库性能
            if (query.Page > 150)
            {
                result.RedirectUrl = "/product-index/" + System.Web.HttpUtility.UrlEncode(query.Index) + "?page=1";
                return result;
            }

            //此搜索走主键排序搜索 避免走Index的时候触发数据量需要超过100万的时候SQL服务器会检测keytype使用列存储索引扫描
            var q = DbContext.Query<ProductIndex>().Where(a => a.Index == query.Index);
            int rand = GetProductIdRandomNo();
            // Example: with divisor 5, ID 12 (remainder 2) is kept and ID 13 (remainder 3) is
            // dropped; with divisor 1 or 2 every ID passes.
            var modelList = q.Where(w => w.ProductID % rand == 0 || w.ProductID % rand == 1 || w.ProductID % rand == 2).ToPageList(query,true);//随机取页数

            var ProductIndexList = modelList.ToList();
            ProductIndexList.ForEach(a => {
                var product = new ProductEx
                {
                    ProductID = a.ProductID,
                    PartNo = a.PartNo,
                    MFG = a.MFG
                };
                a.LinkUrl = UrlHandler.GetUrl(product, LinkLocation.ProductDetail);
            });

            result.ProductIndexList = ProductIndexList;
            result.Pager = new Pager();
            modelList.MapTo(result.Pager);
            result.Pager.LimitCount = modelList.RecordCount;
            result.Index = query.Index;

            // Unlike the early return above, this redirect keeps the filled list and pager in the
            // result.
            if (query.Page > result.Pager.PageCount)
            {
                result.RedirectUrl = "/product-index/" + System.Web.HttpUtility.UrlEncode(query.Index) + "?page=1";
            }

            return result;
        }

        private int GetProductIdRandomNo()
        {
            var rand = new Random();
            try
            {
                int rnd = RedisHelper.Get<int>("productId_random_no", 2);
                // Zero or a negative stored value leads to picking and storing a new divisor.
                if (rnd > 0)
                {
                    return rnd;
                }
                else
                {
                    // Next(1, 8) yields 1 to 7 inclusive, and the value is kept for seven days.
                    rnd = rand.Next(1, 8);
                    RedisHelper.Set("productId_random_no", rnd, false, 2, TimeSpan.FromDays(7));
                    return rnd;
                }
            }
            catch (Exception)
            {

                // Divisor 1 gives remainder 0 for every ID, so on any error the filter keeps all
                // rows.
                return 1;
            }

          
        }
    }
}
