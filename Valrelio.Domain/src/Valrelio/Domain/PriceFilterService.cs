/*
 * Keeps a table of price-filtered products, each keyed by the number after the last hyphen of its
 * product URL, and mirrors that table in the "productpriceindex" search index. URLs come from an
 * uploaded text file, a single URL, or a list. All of these go through BatchAddPriceFilter, which
 * looks up product details through stockFilterService, inserts new rows, turns off the matching
 * indexed prices and refreshes CreateTime on rows already present. Removal does the reverse: it
 * turns indexed prices back on and then deletes the rows. The list view pages rows by part number
 * and URL fragments, newest first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Chloe;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using Nest;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public class PriceFilterService : AppServiceBase<PriceFilter>
    {
        /// <summary>
        /// BatchAddPriceFilter calls this without a null check whenever there are new products, so
        /// it must be assigned before that method runs.
        /// </summary>
        public StockFilterService stockFilterService { get; set; }
        #region 批量上传价格屏蔽
        /// <summary>
        /// Only the first file in the current request's form is read. When no file was posted,
        /// nothing is stored but the success message is still returned.
        /// </summary>
        public async Task<string> BatchUploadPriceFilter()
        {
            IFormFile file = TALVARIO.Util.HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                // A name with no extension gives an empty string, which is rejected. Because
                // string comparison here is ordinal, ".TXT" is rejected too.
                var extension = Path.GetExtension(file.FileName);
                // The extension must be exactly ".txt".
                if (extension != null && extension != ".txt")
                {
                    throw new TALVARIO.Util.Warning("只能上传文本文件");
                }
                Stream filestream = file.OpenReadStream();
                List<string> linkUrlList = new List<string>();
                using (StreamReader reader = new StreamReader(filestream))
                {
                    // Blank lines are kept as entries, so a file holding only blank lines still
                    // passes the emptiness check below.
                    while (!reader.EndOfStream)
                    {
                        linkUrlList.Add(reader.ReadLine());
                    }
                }
                if (linkUrlList.IsListEmpty())
                {
                    throw new TALVARIO.Util.Warning("请指定要上传的URL集合");
                }
                await BatchAddPriceFilter(linkUrlList);
            }
            return "批量上传成功";
        }
        #endregion

        #region 添加价格屏蔽
        public async Task BatchAddPriceFilter(List<string> urlList)
        {
            if (urlList.IsListEmpty())
            {
                throw new TALVARIO.Util.Warning("产品链接必填");
            }
            // Each distinct URL is keyed by the integer after its last hyphen, so "abc-123" gives
            // key 123. Of several different URLs that end in the same number, only the first is
            // kept.
            Dictionary<int?, string> dic = urlList.Distinct().GroupBy<string, int?>(a => a.Substring(a.LastIndexOf("-") + 1).ToInt32()).ToDictionary(g => g.Key, g => g.First());
            // Key 0 is left out of the ID lists used for the database check and the index update,
            // though it stays in dic.
            List<int?> productIDs = dic.Select(a => a.Key).Where(a => a != 0).ToList();
            // Product IDs that already have a row; these are refreshed at the end instead of being
            // inserted again.
            List<int?> existsProductIDs = await DbContext.Query<PriceFilter>().Where(a => productIDs.Contains(a.ProductID)).Select(a => a.ProductID).ToListAsync();
            List<int?> newProductIDs = productIDs.Except(existsProductIDs).ToList();
            // Pairs whose key has no row yet; these are the URLs sent for product lookup.
            List<KeyValuePair<int?, string>> newProductList = dic.Where(a => !existsProductIDs.Contains(a.Key)).ToList();
            if (!newProductList.IsListEmpty())
            {
                List<PriceFilter> priceFilterList = new();
                #region 根据URL查询产品信息信息
                int pagesize = 50;
                // Lookups go in pages of 50. For example, 120 new URLs give ceiling(2.4) = 3 pages
                // numbered 1 to 3, and page 3 takes items 100 to 119.
                int pageIndex = (int)Math.Ceiling(newProductList.Count.ToDecimal() / pagesize);
                int[] ints = new int[pageIndex];
                for (int i = 0; i < ints.Length; i++)
                {
                    ints[i] = i + 1;
                }
                // Pages are fetched concurrently, so rows are added in completion order, not input
                // order. The lock is needed because List is not thread-safe.
                await Parallel.ForEachAsync(ints, async (i, c) =>
                {
                    List<KeyValuePair<int?, string>> childProductList = newProductList.Skip((i - 1) * pagesize).Take(pagesize).ToList();
                    List<PriceFilter> tempList = (await stockFilterService.GetProductByUrlSync(childProductList)).MapTo(new List<PriceFilter>());
                    lock (priceFilterList) { priceFilterList.AddRange(tempList); }
                });
                if (priceFilterList.Count > 0)
                {
                    // Inserts are batched by 2000. For example, 4500 rows become inserts of 2000,
                    // 2000 and 500.
                    pagesize = 2000;
                    pageIndex = (int)Math.Ceiling(priceFilterList.Count.ToDecimal() / pagesize);
                    for (int i = 1; i <= pageIndex; i++)
                    {
                        List<PriceFilter> list = priceFilterList.Skip((i - 1) * pagesize).Take(pagesize).ToList();
                        DbContext.InsertRange(list);
                    }
                }
                #endregion
            }
            // Take caps the hits at the number of new IDs. Each hit is marked disabled and written
            // back to the index.
            List<ProductPrice> productpricelist = CommonHandler.client.Search<ProductPrice>(p => p.Index("productpriceindex").Query(a => a.Terms(tms => tms.Field(fd => fd.ProductID).Terms(newProductIDs))).Take(newProductIDs.Count)).Documents.ToList();
            if (!productpricelist.IsListEmpty())
            {
                productpricelist.ForEach(a => { a.IsEnabled = false; });
                await CommonHandler.client.IndexManyAsync(productpricelist, "productpriceindex");
            }
            if (!existsProductIDs.IsListEmpty())
            {
                #region 更新旧记录
                // Setting CreateTime to now moves these rows to the top of the list, which is
                // ordered by CreateTime descending.
                DbContext.Update<PriceFilter>(a => existsProductIDs.Contains(a.ProductID), a => new PriceFilter() { CreateTime = DateTime.Now });
                #endregion
            }
        }
        #endregion

        #region 添加价格屏蔽
        /// <summary>
        /// A URL already stored verbatim is rejected here. A different URL for an existing product
        /// ID passes, and BatchAddPriceFilter only refreshes that row's CreateTime.
        /// </summary>
        public async Task<string> AddPriceFilter(string linkUrl)
        {
            if (linkUrl.IsEmpty())
            {
                throw new TALVARIO.Util.Warning("未获取到需要保存的Url!");
            }
            if (DbContext.Query<PriceFilter>().FirstOrDefault(a => linkUrl.Trim() == a.LinkUrl) != null)
            {
                throw new TALVARIO.Util.Warning("Url已存在！");
            }
            List<string> urlList = new List<string>();
            urlList.Add(linkUrl);
            await BatchAddPriceFilter(urlList);
            return "添加成功";
        }
        #endregion

        #region 价格屏蔽分页列表
        /// <summary>
        /// Both filters are substring matches and combine with AND when both are given.
        /// </summary>
        public PageResult<PriceFilter> GetPriceFilterPageList(PriceFilterQuery query)
        {
            var sql = DbContext.Query<PriceFilter>();
            if (query.PartNo.IsNotEmpty())
            {
                sql = sql.Where(a => a.PartNo.Contains(query.PartNo));
            }
            if (query.LinkUrl.IsNotEmpty())
            {
                sql = sql.Where(a => a.LinkUrl.Contains(query.LinkUrl));
            }
            var list = sql.OrderByDesc(a => a.CreateTime).ToPageList(query);
            PageResult<PriceFilter> result = new PageResult<PriceFilter>();
            list.MapTo(result);
            return result;
        }
        #endregion

        #region 删除价格屏蔽商品
        public string DelPriceFilter(int?[] ids)
        {
            if (ids.IsListEmpty())
            {
                throw new TALVARIO.Util.Warning("请勾选需要移除的价格屏蔽记录");
            }
            // The ids are product IDs, not row keys, and the rows are deleted after their prices
            // are turned back on in the index.
            //更新价格信息为启用
            List<ProductPrice> priceList = CommonHandler.client.Search<ProductPrice>(p => p.Index("productpriceindex").Query(a => a.Terms(tms => tms.Field(fd => fd.ProductID).Terms(ids))).Take(ids.Length)).Documents.ToList();
            if (!priceList.IsListEmpty())
            {
                priceList.ForEach(a => { a.IsEnabled = true; });
                // The index is updated before the method continues, and a failed update stops it.
                var indexResponse = CommonHandler.client.IndexMany(priceList, "productpriceindex");
                if (!indexResponse.IsValid)
                {
                    throw new TALVARIO.Util.Warning("价格信息更新失败");
                }
            }
            DbContext.Delete<PriceFilter>(a => ids.Contains(a.ProductID));
            return "移除成功";
        }
        #endregion
    }
}
