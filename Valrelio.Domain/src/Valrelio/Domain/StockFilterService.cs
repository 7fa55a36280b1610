/*
 * Keeps a list of product URLs that are flagged as out of stock, along with the price records tied
 * to them. A batch add reads a product ID from each URL and skips IDs that are already stored. It
 * fetches details for the new products from a remote service in concurrent pages of 50 and inserts
 * them in chunks of 2000. It also refreshes CreateTime on the records that already existed. Single
 * adds and text-file uploads both go through the batch add, and a single add then marks the
 * product's CustomPrice as no stock. Delete removes records by product ID and clears those
 * CustomPrice flags.
 */
using Chloe;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public class StockFilterService : AppServiceBase<StockFilter>, IStockFilterService
    {
        public ProductService productService { get; set; }

        /// <summary>
        /// Each non-empty field adds a substring filter, the filters are combined with AND, and the
        /// results are paged by the query's paging values.
        /// </summary>
        public PageResult<StockFilter> GetStockFilterPageList(StockFilterQuery query)
        { 
            var q = DbContext.Query<StockFilter>();

            if (!string.IsNullOrEmpty(query.PartNo)) {
                q = q.Where(a => a.PartNo.Contains(query.PartNo));
            }
            if (!string.IsNullOrEmpty(query.MFG))
            {
                q = q.Where(a => a.MFG.Contains(query.MFG));
            }            
            if (!string.IsNullOrEmpty(query.LinkUrl))
            {
                q = q.Where(a => a.LinkUrl.Contains(query.LinkUrl));
            }

            q = q.OrderByDesc(a => a.CreateTime);

            return q.ToPageList(query).MapTo<PageResult<StockFilter>>();
        }

        /// <summary>
        /// Throws a Warning when the URL list is empty. Otherwise it inserts new products and
        /// touches existing ones, but it returns nothing to say which URLs were which.
        /// </summary>
        public async Task BatchAddStockFilter(List<string> urlList) {            
            if (urlList.IsListEmpty()) {
                throw new Warning("产品链接必填");
            }

            // The product ID is the text after the last hyphen, so "…-12345" gives 12345.
            // Duplicate URLs are dropped first, and when two different URLs share an ID only the
            // first is kept.
            Dictionary<int?, string> dic = urlList.Distinct().GroupBy(a => (int?)a.Substring(a.LastIndexOf("-") + 1).ToInt32()).ToDictionary(g => g.Key, g => g.First());                        
            // Key 0 is left out of the existence lookup. Such an entry therefore never appears in
            // existsProductIDs, so it stays in newProductList and is sent to the remote service.
            List<int?> productIDs = dic.Select(a => a.Key).Where(a => a != 0).ToList();
            
            //1.查询所有已存在信息
            List<int?> existsProductIDs = await DbContext.Query<StockFilter>().Where(a=>productIDs.Contains(a.ProductID)).Select(a=>a.ProductID).ToListAsync();

            //2.获取新信息
            List<KeyValuePair<int?, string>> newProductList = dic.Where(a=>!existsProductIDs.Contains(a.Key)).ToList();

            //3.查询所有新产品
            if (!newProductList.IsListEmpty())
            {
                List<StockFilter> tmp_stockFilterList = new List<StockFilter>();                
                int pagesize = 50;

                // The number of pages is rounded up. For example, 120 new entries at 50 per page
                // gives 2.4, which becomes 3 pages.
                int tmp_total_page = (int)Math.Ceiling(newProductList.Count().ToDecimal() / pagesize);
                // The array holds the page numbers 1 to n. Skip((i - 1) * pagesize) then gives
                // offsets 0, 50 and 100 for three pages.
                int[] tmp_totale_pages_list = new int[tmp_total_page];
                for (int i = 0; i < tmp_totale_pages_list.Length; i++) {
                    tmp_totale_pages_list[i] = (i + 1);
                }                               

                // Pages run at the same time, each with its own remote call. The lock is needed
                // because List is not thread-safe, and rows are added in the order the pages
                // finish, not in page order.
                await Parallel.ForEachAsync(tmp_totale_pages_list, async (i, c) => {
                    List<KeyValuePair<int?, string>> temp_list = newProductList.Skip((i-1)* pagesize).Take(pagesize).ToList();
                    List<StockFilter> stockFilters = MapperExt.MapTo  <List<ProductIndexModel>, List<StockFilter>>(await GetProductByUrlSync(temp_list), new List<StockFilter>());
                    lock (tmp_stockFilterList) {
                        tmp_stockFilterList.AddRange(stockFilters);
                    }                    
                });
                                
                //4.数据批量入库(重新创建新的库存明细)
                if (tmp_stockFilterList.Count > 0)
                {
                    // Inserts run in chunks of 2000. For example, 4500 rows give three InsertRange
                    // calls of 2000, 2000 and 500.
                    pagesize = 2000;
                    tmp_total_page = (int)Math.Ceiling(tmp_stockFilterList.Count().ToDecimal() / pagesize);
                    for (int i = 1; i <= tmp_total_page; i++)
                    {
                        List<StockFilter> stocketFilter = tmp_stockFilterList.Skip((i - 1) * pagesize).Take(pagesize).ToList();
                        DbContext.InsertRange(stocketFilter);
                    }
                }
            }
            
            //5.更新已存在记录的创建时间
            if (!existsProductIDs.IsListEmpty())
            {
                // Refreshing CreateTime moves these records to the top of the newest-first order
                // used by GetStockFilterPageList.
                DbContext.Update<StockFilter>(a => existsProductIDs.Contains(a.ProductID), a => new StockFilter() { CreateTime = DateTime.Now });
            }
        }

        /// <summary>
        /// Adds one URL through the batch path and then reads back the stored record. It then sets
        /// the product's CustomPrice to no stock with a mall quantity of 0, updating the price if
        /// one exists and inserting it otherwise.
        /// </summary>
        public async Task<string> AddStockFilter(string linkUrl) {            
            if (linkUrl.IsEmpty())
            {
                throw new Warning("未获取到需要保存的Url!");
            }
            // The URL is trimmed for the duplicate check, and the trimmed value is what gets
            // passed on to the batch add.
            if (DbContext.Query<StockFilter>().FirstOrDefault(a => linkUrl.Trim() == a.LinkUrl) != null)
            {
                throw new Warning("Url已存在！");
            } 

            List<string> list = new List<string>();
            list.Add(linkUrl.Trim());

            await BatchAddStockFilter(list);            

            // The record is looked up again by the same trimmed URL. If none is found, for
            // instance because the remote lookup returned no product, the method throws.
            var exists = DbContext.Query<StockFilter>().FirstOrDefault(a => linkUrl.Trim() == a.LinkUrl);
            if (exists == null)
            {
                throw new Warning("未获取到产品信息!");
            }
                        
            CustomPriceOutputDto  tmp_customPrice = new CustomPriceOutputDto();                       
            
            // Only the first CustomPrice that matches the product ID is used.
            CustomPrice _addMisiionPrice = DbContext.Query<CustomPrice>().FirstOrDefault(p=>p.ProductID == exists.ProductID);

            if (_addMisiionPrice != null)
            {
                MapperExt.MapTo(tmp_customPrice.CustomPrice, _addMisiionPrice);
                
                _addMisiionPrice.MarkNoStock = true;
                _addMisiionPrice.EnabledQty = true;
                _addMisiionPrice.MallQty = 0;
                _addMisiionPrice.UpdateTime = DateTime.Now;

                
                DbContext.Update<CustomPrice>(_addMisiionPrice);
            }
            else {

                // A new price record takes its fields from the stored stock record through the
                // mapper. Its currency is then set to USD and both timestamps are set to now.
                _addMisiionPrice = new CustomPrice();
                MapperExt.MapTo(exists, _addMisiionPrice);

                _addMisiionPrice.MarkNoStock = true;
                _addMisiionPrice.EnabledQty = true;
                _addMisiionPrice.MallQty = 0;

                _addMisiionPrice.Currency = "USD";
                _addMisiionPrice.CreateTime = DateTime.Now;
                _addMisiionPrice.UpdateTime = DateTime.Now;

                DbContext.Insert<CustomPrice>(_addMisiionPrice);
            }            

            return "添加成功";
        }

        /// <summary>
        /// The ids are product IDs, not record IDs. Deleting the records and then clearing
        /// MarkNoStock and EnabledQty reverses the flags that AddStockFilter sets, but MallQty is
        /// not restored.
        /// </summary>
        public string DelStockFilter(int?[] ids) {            
            if (ids.IsListEmpty()) {
                throw new Warning("请勾选需要移除的价格屏蔽记录");
            }
            
            DbContext.Delete<StockFilter>(a=> ids.Contains(a.ProductID));

            // Matching price rows are loaded in full and projected to their product IDs in memory.
            // Each ID is then queried and updated one at a time.
            var tmp_ids = DbContext.Query<CustomPrice>().Where(a => ids.Contains(a.ProductID)).ToList().Select(a => a.ProductID).ToList();

            if (tmp_ids.Count > 0)
            {
                tmp_ids.ForEach(a => {
                    CustomPrice _updateMisiionPrice = DbContext.Query<CustomPrice>().FirstOrDefault(p => p.ProductID == a);
                    if (_updateMisiionPrice != null)
                    {                        
                        _updateMisiionPrice.MarkNoStock = false;
                        _updateMisiionPrice.EnabledQty = false;
                        _updateMisiionPrice.UpdateTime = DateTime.Now;

                        DbContext.Update<CustomPrice>(_updateMisiionPrice);
                    }
                });
            }

            return "移除成功";
        }

        

        /// <summary>
        /// Reads the first uploaded form file, one URL per line, and sends the lines to
        /// BatchAddStockFilter. With no file attached it does nothing but still returns the success
        /// message.
        /// </summary>
        public async Task<string> BatchUploadStockFilter()
        {   
            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();

            if (file != null) {
                // Path.GetExtension returns an empty string for a name without an extension, so
                // such a file fails the check below.
                var fileName = Path.GetExtension(file.FileName);
                // The extension must be exactly ".txt", ignoring case.
                if (fileName is not null && !string.Equals(".txt", fileName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Warning("只能上传文本文件");
                }

                Stream stream = file.OpenReadStream();
                
                List<string> urlList = new List<string>();
                using (StreamReader reader = new StreamReader(stream))
                {
                    // Every line is kept, blank ones included, so empty strings reach the batch
                    // add as URLs.
                    while (!reader.EndOfStream)
                    {                        
                        urlList.Add(reader.ReadLine());
                    }
                }

                if (urlList.IsListEmpty()) {
                    throw new Warning("请指定要上传的URL集合");
                }

                await BatchAddStockFilter(urlList);
            }

            return "批量上传成功";
        }

        /// <summary>
        /// Posts the URLs to the remote endpoint and matches each returned product back to its URL
        /// by product ID.
        /// </summary>
        public async Task<List<ProductIndexModel>> GetProductByUrlSync(List<KeyValuePair<int?, string>> productList) {
            List<string> tmp_url = productList.Select(a => a.Value).ToList();

            List<ProductIndexModel> pro = await this.EBClient.PostAsync<List<string>,List<ProductIndexModel>>("product/getproductbyurlsync", tmp_url, false, false, null);

            if (!pro.IsListEmpty()) {
                pro.ForEach(a =>
                {                    
                    // If no pair has the product's PID, FirstOrDefault returns a default
                    // KeyValuePair, so Url becomes null.
                    a.Url = productList.FirstOrDefault(x => x.Key == a.PID).Value;
                });
            }

            return pro;
        }
    }
}
