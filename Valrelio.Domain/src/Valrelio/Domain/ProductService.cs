/*
 * Serves product search, detail, comparison and back-office pages from four sources: a remote
 * search API (EBClient.PostAsync), Elasticsearch indexes through NEST, RedisHelper-cached lists,
 * and the DbContext and pubContext databases. Search and detail methods post a request built from
 * the query and map the reply into ProductEx lists. They then pass those lists through HandleData,
 * which adds links, manufacturer, discount, price grades and a stock-limited order quantity.
 * HandleData takes prices from GetProductPriceListByIds, which merges Elasticsearch price
 * documents with database custom-price rows. Legacy URLs resolve through relation tables into a
 * model holding only RedirectUrl, and later regions page, import, update and delete OEM,
 * out-of-stock and region product records.
 */
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using Nest;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// DbContext, pubContext, _Currency, _Language, _UserID, UserAgent, SecretKeys and the other
    /// members used below but not declared in this class come from AppServiceBase&lt;Product&gt; or
    /// its bases. The public service properties are never assigned inside this class, so they must
    /// be set from outside before a method that uses them runs.
    /// </summary>
    public class ProductService : AppServiceBase<Valrelio.Entity.Product>, IProductService
    {
        /// <summary>
        /// Used by HandleData to convert currencies, build price grades and pick the unit price for
        /// the order quantity; it must be set before HandleData runs with needPrice true.
        /// </summary>
        public CommonService commonService { get; set; }
        public ConfigService configService { get; set; }
        public DictService dictService { get; set; }
        /// <summary>
        /// Used by GetDetail to fill the random buyer-comment block on the detail page.
        /// </summary>
        public CommentService _commentService { get; set; }
        /// <summary>
        /// Used by GetProductPrice to read the stored custom price for one product.
        /// </summary>
        public CustomPriceService customPriceService { get; set; }
        /// <summary>
        /// Builds the query-string tail appended to category URLs from page, part number, a
        /// manufacturer id recovered from the legacy Base64 Param, and the in-stock flag. Only
        /// parameters that carry a value are written, so an unfiltered first page yields an empty
        /// string and the URL ends at the category name.
        /// </summary>
        private string ConvertPramStr(ProductQuery query)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // Page 1 and anything that converts to 1 or less is left out, so the first page has a
            // single URL without a page parameter.
            if (query.Page.ToInt32() > 1)
            {
                dic.Add("page", query.Page);
            }
            if (!string.IsNullOrEmpty(query.PartNo))
            {

                dic.Add("partno", query.PartNo);
            }
            if (!string.IsNullOrEmpty(query.Param))
            {
                // Param is Base64-decoded and split on '^'; only one specific shape of it is
                // translated into the mfgid parameter, and everything else it holds is dropped.
                string paramjson = Base64Handler.Base64Decode(query.Param);
                //old data
                string[] mfgspst = paramjson.Split('^');
                // Only a single segment starting with "00" is read as a manufacturer filter;
                // several segments or any other prefix contribute nothing to the new URL.
                if (mfgspst.Length == 1&&mfgspst[0].StartsWith("00"))
                {
                    // The first three characters are skipped and the remainder is read as a
                    // comma-separated list of legacy manufacturer ids.
                    var mfgstr = mfgspst[0].Substring(3);
                    var mfgs = mfgstr.Split(',');
                    // Only a single legacy id is carried over; two or more ids produce no mfgid at
                    // all.
                    if(mfgs.Length==1)
                    {
                        int mfgid=mfgs[0].ToInt32();
                        // The legacy id is looked up in ManufacturerRelation on pubContext and
                        // replaced with NewID; an id with no relation row is dropped without any
                        // error.
                        var cr= pubContext.Query<ManufacturerRelation>().Where(a => a.OldID == mfgid).FirstOrDefault();
                        if(cr!=null)
                        {
                            dic.Add("mfgid", cr.NewID);
                        }
                    }
                }
            }
            // instock is written only when the flag reads true; false and null both leave it out.
            if (query.InStock.ToBooleanHasNull())
            {
                dic.Add("instock", query.InStock);
            }
            // Example: Page 3 and PartNo "AB&C" give "?page=3&partno=AB%26C"; with nothing set the
            // result stays "".
            string pramStr = "";
            foreach (var kv in dic)
            {
                // The first pair gets "?" and the rest get "&". The values are URL-encoded, so
                // a part number with '&' or '#' stays inside its value.
                pramStr += (pramStr == "" ? "?" : "&") + kv.Key + "=" + Uri.EscapeDataString(kv.Value.ToStringHasNull());
            }
            return pramStr;
        }
        //拼接 分类模板列表URL
        public string AssemblySearchCategoryUrl(ProductQuery query)
        {

            // Example: ParentCustomName "sensors", CustomName "temperature" and page 2 give
            // "/category/sensors/temperature?page=2"; with no filters the URL ends after the child
            // name.
            string url = $"/category/{query.ParentCustomName}/{query.CustomName}{ConvertPramStr(query)}";
            return url;
        }
        /// <summary>
        /// Turns the selected attribute filters into display entries, one per attribute. Each entry
        /// holds its single chosen value, or is flagged IsMultiple with an empty value when two or
        /// more values are selected. A null or empty input yields an empty list.
        /// </summary>
        public List<FilterAttributeOutputDto> GetFilterAttributes(List<AttributeRequestModel> attributes)
        {
            List<FilterAttributeOutputDto> filterAttributeList = new List<FilterAttributeOutputDto>();
            if (!attributes.IsListEmpty())
            {
                attributes.ForEach(attribute =>
                {
                    FilterAttributeOutputDto filterAttribute = new FilterAttributeOutputDto();
                    filterAttribute.AttributeName = attribute.AttributeName;
                    if (attribute.AttributeValues.Count > 1)
                    {
                        filterAttribute.IsMultiple = true;
                    }
                    // Example: Voltage with ["5V"] keeps "5V"; Voltage with ["3.3V", "5V"] becomes
                    // IsMultiple with AttributeValue "".
                    filterAttribute.AttributeValue = filterAttribute.IsMultiple.ToBooleanHasNull() ? "" : attribute.AttributeValues[0];
                    filterAttributeList.Add(filterAttribute);
                });
            }
            return filterAttributeList;
        }
        /// <summary>
        /// Describes the selected manufacturer filter. With one id it returns the name found in the
        /// "AllBrands" cache; with several it returns only IsMultiple true. With no ids, or with an
        /// id missing from the cache, it returns null.
        /// </summary>
        public FilterMfgOutputDto GetFilterMfg(List<int> MFGIDs)
        {
            FilterMfgOutputDto filterMfg = new FilterMfgOutputDto();
            if (MFGIDs.Count == 1)
            {
                // The whole cached brand list is read and searched by MfgID on each call.
                var manufacturer = RedisHelper.Get<List<ManufacturerEx>>("AllBrands").FirstOrDefault(a => a.MfgID == MFGIDs[0]);
                if (manufacturer == null)
                {
                    return null;
                }
                filterMfg.Value = manufacturer.MfgName;
            }
            else if (MFGIDs.Count > 1)
            {
                filterMfg.IsMultiple = true;
            }
            else
                return null;
            return filterMfg;
        }
        //子分类老地址302重定向
        public ProductSearchViewModel GetCategory_Old(OldCategoryQuery query)
        {
            // Resolves a legacy subcategory link to its current URL. A CategoryID that converts to
            // an empty Guid is a 400 and an unknown one is a 404; otherwise only RedirectUrl is
            // filled.
            if (query.CategoryID.ToGuid() == Guid.Empty)
            {
                throw new HttpException(400, "参数无效");
            }

            var cr = pubContext.Query<CategoryRelation>().Where(a => a.OldID == query.CategoryID).FirstOrDefault();
            if (cr == null)
            {
                throw new HttpException(404, "找不到数据");
            }
            var productQuery = new ProductQuery();
            // The old query's values are mapped onto a fresh ProductQuery so that whatever filters
            // the mapping carries reach the redirect through ConvertPramStr. The two category
            // names are then replaced with the relation's standard names.
            query.MapTo(productQuery);
            productQuery.CustomName = cr.StandName;
            productQuery.ParentCustomName = cr.PStandName;
            return new ProductSearchViewModel
            {
                RedirectUrl = AssemblySearchCategoryUrl(productQuery),
            };
        }
        /// <summary>
        /// Redirects a category URL written with old custom names to its standard names. It returns
        /// null, meaning no redirect, when no relation matches or when both standard names already
        /// equal the custom names ignoring case, which keeps a current URL from redirecting to
        /// itself.
        /// </summary>
        public ProductSearchViewModel GetCategory_Old2(ProductQuery query)
        {
            var cr = pubContext.Query<CategoryRelation>().Where(a => a.PCustomName == query.ParentCustomName && a.CustomName == query.CustomName).FirstOrDefault();
            // Example: PCustomName "Sensors" with PStandName "sensors", and CustomName "Temp" with
            // StandName "temp", compare equal ignoring case, so null is returned.
            if (cr == null || (cr.PStandName.ToLower() == cr.PCustomName.ToLower() && cr.StandName.ToLower() == cr.CustomName.ToLower()))
            {
                return null;
            }
            // The caller's query object is changed in place; SearchCategory returns right after a
            // non-null result, so the changed names serve only this redirect.
            query.CustomName = cr.StandName;
            query.ParentCustomName = cr.PStandName;
            return new ProductSearchViewModel
            {
                RedirectUrl = AssemblySearchCategoryUrl(query),
            };
        }
        /// <summary>
        /// 产品列表关键字或分类搜索
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<ProductSearchViewModel> SearchCategory(ProductQuery query)
        {
            // Serves a category listing page. After the paging cap and the legacy-name redirect it
            // resolves the parent and optional child category from the cache. It then asks the
            // search API for products with their attributes. It either redirects to a single hit
            // or fills products, hot sibling categories, filters, the TDK description and the
            // pager.
            ProductSearchViewModel result = new ProductSearchViewModel();
            //分页限制
            if (query.Page > 50)
            {
                throw new HttpException(404, "From+Size必须小于等于1000");
            }
            // Size is fixed at 20 whatever the caller sent, which the page-50 cap above and the
            // pager below rely on.
            query.Size = 20;

            //301老地址兼容
            var productSearchViewModel = GetCategory_Old2(query);
            // A non-null model means the URL used old names; only its RedirectUrl is copied out
            // and nothing is searched.
            if (productSearchViewModel != null)
            {
                productSearchViewModel.MapTo(result);
                return result;
            }
            CategoryOutputDto newcategoryAO = new CategoryOutputDto();
            // Both category lists come from the RedisHelper cache, and a missing main list leads
            // to the /category redirect below. The child is matched by custom name under the found
            // parent's id, so a child name that exists only under another parent does not match.
            var childCategoryList = RedisHelper.Get<List<CategoryOutputDto>>("ChildCategorys"); ;
            var mainCategoryList = RedisHelper.Get<List<PCategoryOutputDto>>("MainCategorys");
            PCategoryOutputDto pCategoryAO = mainCategoryList == null ? null : mainCategoryList.FirstOrDefault(a => a.CustomName == query.ParentCustomName);
            CategoryOutputDto categoryAO = childCategoryList?.FirstOrDefault(a => a.CustomName == query.CustomName && a.ParentID == pCategoryAO?.CategoryID);
            // An unknown parent sends the visitor to the category index. An unknown child does
            // not, and the search falls back to the whole parent category.
            if (pCategoryAO == null)
            {
                result.RedirectUrl = "/category";
                return result;
            }
            // cid starts as the parent's id and is replaced by the child's id when a child
            // matched; it sets the search scope, the description lookup and the category block.
            int? cid = pCategoryAO.CategoryID;
            newcategoryAO.LinkUrl = UrlHandler.GetUrl(pCategoryAO, LinkLocation.SearchCategory, "", query.ParentCustomName);
            //主分类搜索自动增加一些功能
            if (categoryAO != null)
            {
                cid = categoryAO.CategoryID;
                newcategoryAO.CategoryID = cid;
                newcategoryAO.CategoryName = categoryAO.CategoryName;
                newcategoryAO.CustomName = categoryAO.CustomName;
                newcategoryAO.GoodsCount = categoryAO.GoodsCount;
                newcategoryAO.LinkUrl = UrlHandler.GetUrl(categoryAO, LinkLocation.SearchCategory, "", query.ParentCustomName);
            }
            else
            {
                newcategoryAO.CategoryID = cid;
                newcategoryAO.CategoryName = pCategoryAO.CategoryName;
                newcategoryAO.CustomName = pCategoryAO.CustomName;
                newcategoryAO.GoodsCount = pCategoryAO.GoodsCount;
            }
            newcategoryAO.ParentName = pCategoryAO.CategoryName;
            newcategoryAO.ParentLinkUrl = UrlHandler.GetUrl(pCategoryAO, LinkLocation.SearchCategory, "", query.ParentCustomName);
            newcategoryAO.ParentCustomName = pCategoryAO.CustomName;
            //自动增加一些的功能结束
            var attributeTableParameter = new AttributeTableParameters
            {
                Page = query.Page,
                Limit = query.Size,
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = cid,
                Attributes = query.Attributes
            };
            // Posts the filters to search/attributetable; a null reply is turned into a 404.
            AttributeTableModel attributeTableModel = await EBClient.PostAsync<AttributeTableParameters, AttributeTableModel>("search/attributetable", attributeTableParameter);
            if (attributeTableModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }
            // Exactly one hit skips the listing and redirects to that product's detail page, built
            // from its part number, manufacturer and PID.
            if (attributeTableModel.TotalResult == 1)
            {

                var product1 = attributeTableModel.AttributeTables.FirstOrDefault();
                //301重定向至产品详情页
                var product = new ProductEx()
                {
                    PartNo = product1.MFGPartNo,
                    MFG = product1.MFG,
                    ProductID = product1.PID
                };
                result.RedirectUrl = UrlHandler.GetUrl(product, LinkLocation.ProductDetail, "", query.ParentCustomName);
                return result;
            }
            else
            {
                // The rows are mapped to ProductEx. A composite part number is set only when a
                // child category matched; e.g. MFGID 12, category 340 and part "ABC" give
                // "12-340-ABC". Otherwise it is empty.
                var productList = attributeTableModel.AttributeTables.MapToList<ProductEx>();
                productList.ForEach(a =>
                {
                    if (categoryAO != null)
                    {
                        a.ValrelioPartNo = a.MFGID + "-" + categoryAO.CategoryID + "-" + a.PartNo;
                    }
                    else
                    {
                        a.ValrelioPartNo = "";
                    }

                });


                //子分类详情带出来

                var category2Des = pubContext.Query<CategoryDes>().Where(a => a.CategoryID == cid).FirstOrDefault();
                // The description comes from pubContext by cid and stays null when no row exists.
                newcategoryAO.Description = category2Des?.Description;

                //分类TDK
                TDKConfig tdkConfig = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "ChildCategoryDetail");
                // The TDK row is chosen by the ChildCategoryDetail config plus the category and
                // parent names. Only its Description is copied, and a missing row leaves the
                // model's TDK description as it was.
                TDKMap tdkMap = DbContext.Query<TDKMap>().FirstOrDefault(s => s.CategoryName == newcategoryAO.CategoryName
                && s.ParentName == newcategoryAO.ParentName
                && s.TDKID == tdkConfig.TDKID);
                if (tdkMap != null)
                {
                    result.TDKMap.Description = tdkMap.Description;
                }

                // Hot categories are up to six siblings under the same parent with the highest
                // GoodsCount, each carrying only its name and count.
                var hotCategoryList = childCategoryList.Where(a => a.ParentID == pCategoryAO.CategoryID)
               .OrderByDescending(a => a.GoodsCount)
               .Take(6)
               .Select(a => new CategoryOutputDto()
               {
                   CategoryName = a.CategoryName,
                   GoodsCount = a.GoodsCount
               }).ToList();
                result.CategoryList = hotCategoryList;
                // HandleData fills prices, links and manufacturers on these objects in place
                // before the list is placed on the result.
                HandleData(productList);
                result.ProductList = productList;

                //属性列表
                List<FilterAttributeOutputDto> filterAttributeList = GetFilterAttributes(query.Attributes);
                // The filter entries come from the request's own attributes, not from the API
                // reply.
                result.FilterAttributeList = filterAttributeList;

                result.AttributeNames = attributeTableModel.AttributeNames;

                //选中的制造商
                result.FilterMfg = GetFilterMfg(query.MFGIDs);
                // LimitCount 1000 is the same bound as the page-50 cap at the top of the method.
                result.Pager.LimitCount = 1000;
                result.Pager.PageIndex = query.Page;
                result.Pager.PageSize = query.Size;
                // RecordCount is the API's total, which can exceed the 1000 results the capped
                // pages reach.
                result.Pager.RecordCount = attributeTableModel.TotalResult.ToInt32();
                result.SearchUrl = UrlHandler.GetUrl(newcategoryAO, LinkLocation.SearchCategory, "", query.ParentCustomName);
                result.Category = newcategoryAO;
            }
            return result;
        }
        /// <summary>
        /// Serves keyword search across all categories. The keyword must have at least three
        /// characters, and paging follows the same 50 × 20 cap. A single hit redirects to its
        /// detail page; otherwise the mapped products pass through HandleData and a pager is
        /// filled.
        /// </summary>
        public async Task<ProductSearchViewModel> SearchPart(ProductQuery query)
        {
            ProductSearchViewModel result = new ProductSearchViewModel();
            // Null, empty, and one- or two-character keywords are rejected with a 404 before any
            // remote call.
            if (string.IsNullOrEmpty(query.PartNo) || query.PartNo.Length < 3)
            {
                throw new HttpException(404, "搜索关键字需三个字符以上");
            }
            //分页限制
            if (query.Page > 50)
            {
                throw new HttpException(404, "From+Size必须小于等于1000");
            }
            query.Size = 20;

            // CategoryID 0 and an empty attribute list search every category; IsStockNum forwards
            // the in-stock filter as given, including null.
            SearchParameters searchParameters = new SearchParameters()
            {
                Page = query.Page,
                Limit = query.Size,
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = 0,
                Attributes = new List<AttributeRequestModel>(),
                IsStockNum = query.InStock
            };
            SearchListModel searchListModel = await EBClient.PostAsync<SearchParameters, SearchListModel>("search/searchproducts", searchParameters);
            if (searchListModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }
            int totalCount = searchListModel.TotalResult.ToInt32();
            // Same single-hit redirect as SearchCategory, but with no category name in the URL.
            if (totalCount == 1)
            {
                var product1 = searchListModel.SearchListDtos.FirstOrDefault();
                //301重定向至产品详情页
                var product = new ProductEx()
                {
                    PartNo = product1.MFGPartNo,
                    MFG = product1.MFG,
                    ProductID = product1.PID
                };
                result.RedirectUrl = UrlHandler.GetUrl(product, LinkLocation.ProductDetail, "", "");
                return result;
            }
            var result1 = searchListModel.SearchListDtos;
            List<ProductEx> productList = new List<ProductEx>();
            // A null or empty result set leaves productList empty, and the page is still built
            // with RecordCount taken from the reply.
            if (!result1.IsListEmpty())
            {
                result1.MapTo(productList);
            }
            result.SearchUrl = UrlHandler.GetUrl(query.PartNo, LinkLocation.SearchPart, "", "");
            HandleData(productList);
            result.ProductList = productList;
            result.Pager.LimitCount = 1000;
            result.Pager.PageIndex = query.Page;
            result.Pager.PageSize = query.Size;
            result.Pager.RecordCount = totalCount;
            return result;
        }
        /// <summary>
        /// 添加浏览记录
        /// </summary>
        /// <returns></returns>
        public async Task AddBrowserHistory(ProductEx productEx)
        {
            // Records a product view for signed-in visitors only. User agents that contain "bot"
            // or "spider" after lowercasing are skipped, and so is an empty user id. Such visits
            // change neither the database count nor the indexes.
            string spider = UserAgent.ToLower();
            //判断是否蜘蛛访问
            Guid _UID = _dataAccessor.UserID.ToGuid();
            if (!spider.Contains("bot") && !spider.Contains("spider") && _UID != Guid.Empty)
            {
                // ViewedProduct keeps one counter per product shared by all users. An existing row
                // is tracked and its Views raised by one, e.g. 41 becomes 42; a first view inserts
                // a row with Views 1.
                var viewedProduct = DbContext.Query<ViewedProduct>().Where(a => a.ProductID == productEx.ProductID).FirstOrDefault();
                if (viewedProduct != null)
                {
                    DbContext.TrackEntity(viewedProduct);
                    viewedProduct.Views = viewedProduct.Views.ToInt32() + 1;
                    await DbContext.UpdateAsync(viewedProduct);
                }
                else
                {
                    viewedProduct = new ViewedProduct();
                    viewedProduct.ProductID = productEx.ProductID;
                    viewedProduct.PartNo = productEx.PartNo;
                    viewedProduct.MFG = productEx.MFG;
                    viewedProduct.CreateTime = DateTime.Now;
                    viewedProduct.Views = 1;
                    await DbContext.InsertAsync(viewedProduct);
                }

                //更新产品索引
                var product = new Product();
                // The detail data is mapped onto a Product and written to the client's default
                // index, so the product document is refreshed on each counted view.
                productEx.MapTo(product);


                await CommonHandler.client.IndexDocumentAsync(product);

                //es添加浏览记录
                string pidUid = product.ProductID.ToString() + "_" + _UID.ToString("N");
                // Each view also becomes a ViewedRecord in "viewedrecordindex", the index
                // GetRecentlyViewedProductList reads by UID. PID_UID joins the product id and the
                // user Guid in "N" format; e.g. product 1234 gives "1234_" followed by 32 hex
                // digits without hyphens.
                var viewedRecord = new ViewedRecord();
                productEx.MapTo(viewedRecord);
                viewedRecord.PID_UID = pidUid;
                viewedRecord.CreateTime = DateTime.Now;
                viewedRecord.UID = _UID;
                viewedRecord.IP = IPHelper.GetTrueIP();
                CommonHandler.client.IndexAsync<ViewedRecord>(viewedRecord, a => a.Index("viewedrecordindex")); ;
            }
        }
        /// <summary>
        /// 老产品详情地址处理
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public async Task<ProductDetailViewModel> GetDetail_Old(Guid? productID)
        {
            // Turns a legacy Guid product link into the current detail path. An empty Guid is a
            // 404; an unknown one returns null, so no redirect is produced.
            ProductDetailViewModel result = null;
            if (productID.ToGuid() == Guid.Empty)
            {
                throw new HttpException(404, "参数无效");
            }
            var pr = await pubContext.Query<ProductRelation>().Where(a => a.OldID == productID).FirstOrDefaultAsync();
            if (pr == null)
            {
                return result;
            }
            result = new ProductDetailViewModel();
            // The path has the form /productdetail/{manufacturer}-{part}-{id}, with both names
            // passed through ToStandName.
            result.RedirectUrl = $"/productdetail/{ pr.NewMfg.ToStandName()}-{pr.PartNo.ToStandName()}-{pr.NewID}";
            return result;
        }
        /// <summary>
        /// Resolves a legacy detail URL. A known OldUrl redirects to the current detail path. An
        /// unknown one with at least one '-' redirects to a keyword search on its second segment,
        /// and one without '-' returns a model with no RedirectUrl.
        /// </summary>
        public async Task<ProductDetailViewModel> GetDetail_Old2(string oldUrl)
        {
            ProductDetailViewModel result = null;
            var pr = await pubContext.Query<ProductRelation>().Where(a => a.OldUrl == oldUrl).FirstOrDefaultAsync();
            if (pr == null)
            {
                result = new ProductDetailViewModel();
                var arr = oldUrl.Split('-');
                if (arr.Length > 1)
                {
                    // Example: "x-XYZ123-77" splits into three parts and redirects to
                    // "/keywords/XYZ123".
                    result.RedirectUrl = string.Format("/keywords/{0}", arr[1]);
                }
                else
                {
                    return result;
                }
            }
            else
            {
                result = new ProductDetailViewModel();
                result.RedirectUrl = $"/productdetail/{ pr.NewMfg.ToStandName()}-{pr.PartNo.ToStandName()}-{pr.NewID}";
            }

            return result;
        }
        /// <summary>
        /// Builds the full detail page. It normalises part number and manufacturer, handles legacy
        /// URLs, and fetches detail data, following one redirect to another listed product. It
        /// records the view, then adds breadcrumbs, TDK, description, recommendation blocks,
        /// attributes, pictures, files, side panels, lead-time data and comparison rows. All
        /// product lists are enriched together by a single HandleData call.
        /// </summary>
        public async Task<ProductDetailViewModel> GetDetail(DetailQuery query)
        {
            // Any "valrelio@" marker is stripped from the part number before the lookup.
            query.PartNo = query.PartNo == null ? "" : query.PartNo.Replace("valrelio@", "");
            //独立站添加相同厂商采购自己厂商产品时，制造商名称不统一，热搜榜上的产品搜索不到问题
            //产品：CP2102-GM，主站厂商：Silicon Labs，添加时用Silicon（少两个字符），其他站点产品如PCA9632D,118，NXP也有少
            if (query.MFG == null)
            {
                // A null manufacturer becomes empty so the Equals calls below cannot throw; the
                // empty value is then rejected by the parameter check.
                query.MFG = "";
            }
            // Two manufacturer names written with umlauts are matched ignoring case and replaced
            // by lowercase ASCII spellings before the request is built.
            if (query.MFG.Equals("Weidmüller", StringComparison.OrdinalIgnoreCase))
            {
                query.MFG = "weidmuller";
            }
            if (query.MFG.Equals("Würthelektronik", StringComparison.OrdinalIgnoreCase))
            {
                query.MFG = "wurthelektronik";
            }
            ProductDetailViewModel result = new ProductDetailViewModel();
            // A request that carries OldUrl is answered only with GetDetail_Old2's redirect; the
            // other fields are not validated on this path.
            if (query.OldUrl.IsNotEmpty())
            {
                (await GetDetail_Old2(query.OldUrl)).MapTo(result);
                return result;
            }
            // The remaining path needs a positive ProductID plus a non-empty part number and
            // manufacturer; anything else is a 404.
            if (query.ProductID.ToInt32() <= 0 || query.PartNo.IsEmpty() || query.MFG.IsEmpty())
            {
                throw new HttpException(404, "参数无效");
            }
            var productRequest = new ProductRequest()
            {
                PID = query.ProductID,
                MFGPartNo = query.PartNo,
                MFG = query.MFG
            };
            // The counts ask the API for up to 20 related, 10 associated and 10 popular products
            // in the same reply.
            var productRequestNew = new ProductRequestNew()
            {
                RelatedProductCount = 20,
                AssociateProductCount = 10,
                PopProductCount = 10,
                DetailsParameters = productRequest
            };

            DatailsModelNew datailsModel = await EBClient.PostAsync<ProductRequestNew, DatailsModelNew>("details/productdetailalljak", productRequestNew);
            if (datailsModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }

            //处理主产品与上架主产品不一致
            if (datailsModel.RedirectProductModel != null)
            {
                // When the API names a different listed product, the request is repeated once for
                // that product and its reply replaces the first. A redirect in the second reply is
                // not followed.
                productRequest = new ProductRequest()
                {
                    PID = datailsModel.RedirectProductModel.PID,
                    MFGPartNo = datailsModel.RedirectProductModel.PartNo,
                    MFG = datailsModel.RedirectProductModel.MFG
                };
                productRequestNew = new ProductRequestNew()
                {
                    RelatedProductCount = 20,
                    AssociateProductCount = 10,
                    PopProductCount = 10,
                    DetailsParameters = productRequest
                };
                datailsModel = await EBClient.PostAsync<ProductRequestNew, DatailsModelNew>("details/productdetailalljak", productRequestNew);
                if (datailsModel == null)
                {
                    throw new HttpException(404, "接口未返回数据");
                }
            }


            var result1 = datailsModel.DatailsDto;
            var productModel = result1.ProductModel;
            var picUrl = productModel?.PicList != null && productModel.PicList.Count > 0 ? productModel.PicList[0] : "";
            // A reply without a product model is a 404; everything below reads productModel and
            // the other parts of this same reply.
            if (productModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }
            ProductEx productEx = new ProductEx();
            productModel.MapTo(productEx);

            //添加浏览记录
            await AddBrowserHistory(productEx);
            // productIds gathers the main product and the items of each side list that has data.
            // The lists on result hold the same objects, so they are filled by the single
            // HandleData call.
            var productIds = new List<ProductEx>();
            result.Product = productEx;
            productIds.Add(result.Product);
            // Breadcrumbs are rebuilt from the product's own category names, with custom names
            // from ToStandName, rather than taken from the category cache.
            var pcategory = new PCategoryOutputDto();
            pcategory.CategoryName = productModel.ParentCategory;
            pcategory.CustomName = productModel.ParentCategory.ToStandName();
            pcategory.LinkUrl = UrlHandler.GetUrl(pcategory, LinkLocation.SearchCategory);
            var category = new CategoryOutputDto();
            category.ParentName = pcategory.CategoryName;
            category.ParentCustomName = pcategory.CustomName;
            category.ParentLinkUrl = pcategory.LinkUrl;
            category.CategoryName = productModel.Category;
            category.CustomName = productModel.Category.ToStandName();
            category.LinkUrl = UrlHandler.GetUrl(category, LinkLocation.SearchCategory);
            result.Category = category;

            //分类TDK
            TDKConfig tdkConfig = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "ProductDetail");
            // TDK comes from the ProductDetail config matched on category and parent names, and
            // stays null when no row matches.
            result.TDKMap = DbContext.Query<TDKMap>().FirstOrDefault(s => s.CategoryName == category.CategoryName
            && s.ParentName == category.ParentName
            && s.TDKID == tdkConfig.TDKID);

            //产品描述
            var productDescription = DbContext.Query<ProductDescription>().FirstOrDefault(a => a.ProductID == query.ProductID);
            // The description is looked up by the ProductID from the request.
            result.ProductDescription = productDescription;

            //产品详情热销列表
            var hotSalesProductList = GetHotSalesProductList(6);
            // Each side list is stored only when it has items, so an empty block leaves its result
            // property at its default.
            if (!hotSalesProductList.IsListEmpty())
            {
                result.HotSalesProductList = hotSalesProductList;
                productIds.AddRange(hotSalesProductList);
            }
            //产品详情最新产品列表
            var newProductList = GetNewProductList(10);
            if (!newProductList.IsListEmpty())
            {
                result.NewProductList = newProductList;
                productIds.AddRange(newProductList);
            }
            //浏览过本商品的人还浏览
            var customerViewedProductList = GetCustomerViewedProductList(10);
            if (!customerViewedProductList.IsListEmpty())
            {
                result.CustomerViewedProductList = customerViewedProductList;
                productIds.AddRange(customerViewedProductList);
            }
            //购买过本商品的人还购买
            var customerPurchasedProductList = GetCustomerPurchasedProductList(productEx.ProductID, 10);
            // The purchased list leaves out the current product but is otherwise the same
            // best-selling ranking for every product.
            if (!customerPurchasedProductList.IsListEmpty())
            {
                result.CustomerPurchasedProductList = customerPurchasedProductList;
                productIds.AddRange(customerPurchasedProductList);
            }

            //您最近浏览过的产品
            var recentlyViewedProductList = GetRecentlyViewedProductList(_UserID);
            // Recent views come from Elasticsearch by the visitor's id, newest first.
            if (!recentlyViewedProductList.IsListEmpty())
            {
                result.RecentlyViewedProductList = recentlyViewedProductList;
                productIds.AddRange(recentlyViewedProductList);
            }
            //详情左下角版块-其他料号
            var relatedProductModel = datailsModel.RelatedProductDto;
            // The related, replacement and keyword blocks come from the same detail reply, and
            // each is mapped only when its product collection is not null.
            if (relatedProductModel.RelatedProductInfos != null)
            {
                List<ProductEx> relatedProductList = new List<ProductEx>();
                relatedProductModel.RelatedProductInfos.MapTo(relatedProductList);

                result.RelatedProductList = relatedProductList;
                productIds.AddRange(relatedProductList);
            }

            //替代料
            var replacementModel = datailsModel.ReplacementDto;
            if (replacementModel.ReplaceProducts != null)
            {
                List<ProductEx> alternateProductList = new List<ProductEx>();
                replacementModel.ReplaceProducts.MapTo(alternateProductList);

                result.AlternateProductList = alternateProductList;
                productIds.AddRange(alternateProductList);
            }
            //关键词搜索
            result.Prefix = productEx.PartNo.SubStr(5);
            var otherIncludeModel = datailsModel.OtherIncludeDto;
            if (otherIncludeModel.Products != null)
            {
                List<ProductEx> keywordProductList = new List<ProductEx>();
                otherIncludeModel.Products.MapTo(keywordProductList);

                result.KeywordProductList = keywordProductList;
                productIds.AddRange(keywordProductList);
            }


            // Runs after every list has been gathered; a list added to productIds after this point
            // would get no prices, links or manufacturers.
            HandleData(productIds);

            //产品参数
            if (!productModel.AttributeDetails.IsListEmpty())
            {
                List<AttributeOutputDto> attributeList = new List<AttributeOutputDto>();
                // The "Brand Name" attribute is skipped; return inside the ForEach lambda ends
                // only that item's iteration.
                productModel.AttributeDetails.ForEach(a =>
                {
                    if (a.AttributeName == "Brand Name")
                    {
                        return;
                    }
                    AttributeOutputDto attr = new AttributeOutputDto();
                    a.MapTo(attr);
                    attributeList.Add(attr);
                });
                result.AttributeList = attributeList;
            }
            //产品图片
            if (productModel.PicList.IsListEmpty())
            {
                // Without pictures the list gets a single placeholder image entry.
                result.PicList = new List<string> { "/assets/images/noproducts.jpg" };
            }
            else
            {
                result.PicList = productModel.PicList;
            }
            var groupList = new List<FileGroup>();
            if (productModel.ResFilesGroup.Any())
            {

                // Each resource-file group becomes a FileGroup named by its type, listing the name
                // and URL of every file in it.
                productModel.ResFilesGroup.ForEach(a =>
                {
                    var group = new FileGroup();
                    group.GroupName = a.TypeName;
                    group.FileList = a.ResFiles.Select(f => new SingleFile()
                    {
                        FileName = f.ResName,
                        FileUrl = f.ResUrl
                    }).ToList();
                    groupList.Add(group);
                });
                result.GroupList = groupList;
            }
            //右侧热门搜索
            var popularSearchList = GetPopularSearchesParts(10);
            if (!popularSearchList.IsListEmpty())
            {
                result.PopularSearchList = popularSearchList;
            }
            var customBrands = RedisHelper.Get<List<ManufacturerEx>>("CustomBrands");
            //右侧精选制造商
            if (!customBrands.IsListEmpty())
            {
                // Ordering by a new Guid shuffles the cached brands, so up to eight brands in a
                // random selection appear on each request.
                result.FeaturedBrandList = customBrands.OrderBy(a => Guid.NewGuid()).Take(8).ToList();
            }
            //右侧买家点评
            CommentQuery commentQuery = new CommentQuery();
            // An empty CommentQuery asks the comment service for its random page with default
            // settings.
            var commentSearchViewModel = _commentService.GetCommentRandomPageList(commentQuery);
            result.CommentResult = commentSearchViewModel;

            //FAQ
            if (!productModel.FAQs.IsListEmpty())
            {
                var faqList = productModel.FAQs.Select(a => new FAQ()
                {
                    Question = a.Question,
                    Answer = a.Answer
                }).ToList();
                result.FAQList = faqList;
            }


            CustomPrice customPrice = await DbContext.Query<CustomPrice>().FirstOrDefaultAsync(a => a.ProductID == query.ProductID);
            // Lead-time data from CustomPrice is copied onto the main product only when
            // EnabledLeadTimeQty is set, the same rule HandleData applies to each listed product.
            if (customPrice != null && customPrice.EnabledLeadTimeQty)
            {
                result.Product.EnabledLeadTimeQty = customPrice.EnabledLeadTimeQty;
                result.Product.LeadTime = customPrice.LeadTime;
                result.Product.LeadTimeQty = customPrice.LeadTimeQty;
            }

            // Comparison rows are built only when the product has attributes to compare.
            if (result.AttributeList != null && result.AttributeList.Count > 0)
            {
                result.ProductCompareModels = await GetProductCompareModelsList(productModel);
            }
            
            return result;
        }
        #region 比较
        /// <summary>
        /// Builds rows for a comparison table: the main product plus up to returnCount others from
        /// the same category whose attributes match the category's chosen properties. It returns
        /// null in three cases: the category has no CategoryProperty row, the search yields one row
        /// or fewer, or the category has no CategoryAttribute rows.
        /// </summary>
        private async Task<List<ProductCompareModels>> GetProductCompareModelsList(ProductModel productModel, int returnCount = 4)
        {
            // The first picture, or an empty string when there are none.
            var selfImage = (productModel.PicList != null && productModel.PicList.Count > 0 ? productModel.PicList[0] : "") ?? "";
            //对比产品的参数
            var properties = DbContext.Query<CategoryProperty>().FirstOrDefault(x => x.CategoryID == productModel.CategoryID);

            //自身的参数
            if (properties != null)
            {
                // Candidates come from the first page of at most 20 products in the same category,
                // narrowed by the property filters added below.
                AttributeTableParameters attributeTableParameter = new AttributeTableParameters
                {
                    Page = 1,
                    Limit = 20,
                    CategoryID = productModel.CategoryID
                };
                //自定义参数1 
                var Property1Values = productModel.AttributeDetails.Where(x => x.AttributeName == properties.Property1).Select(o => o.AttributeValue).ToList();
                // Each configured property adds a filter only when the main product has values for
                // it. E.g. Property1 "Voltage" with value "5V" adds Voltage = [5V]. A property the
                // product lacks adds no filter and so widens the search.
                if (Property1Values.Count > 0)
                {
                    attributeTableParameter.Attributes.Add(new AttributeRequestModel() { AttributeName = properties.Property1, AttributeValues = Property1Values });
                }

                //自定义参数2
                var Property2Values = productModel.AttributeDetails.Where(x => x.AttributeName == properties.Property2).Select(o => o.AttributeValue).ToList();
                if (Property2Values.Count > 0)
                {
                    attributeTableParameter.Attributes.Add(new AttributeRequestModel() { AttributeName = properties.Property2, AttributeValues = Property2Values });
                }
                //自定义参数3
                var Property3Values = productModel.AttributeDetails.Where(x => x.AttributeName == properties.Property3).Select(o => o.AttributeValue).ToList();
                if (Property3Values.Count > 0)
                {
                    attributeTableParameter.Attributes.Add(new AttributeRequestModel() { AttributeName = properties.Property3, AttributeValues = Property3Values });
                }
                //自定义参数4
                var Property4Values = productModel.AttributeDetails.Where(x => x.AttributeName == properties.Property4).Select(o => o.AttributeValue).ToList();
                if (Property4Values.Count > 0)
                {
                    attributeTableParameter.Attributes.Add(new AttributeRequestModel() { AttributeName = properties.Property4, AttributeValues = Property4Values });
                } 
                //自定义参数5
                var Property5Values = productModel.AttributeDetails.Where(x => x.AttributeName == properties.Property5).Select(o => o.AttributeValue).ToList();
                if (Property5Values.Count > 0)
                {
                    attributeTableParameter.Attributes.Add(new AttributeRequestModel() { AttributeName = properties.Property5, AttributeValues = Property5Values });
                }
                AttributeTableModel attributeTableModel = await EBClient.PostAsync<AttributeTableParameters, AttributeTableModel>("search/attributetable", attributeTableParameter);
                // More than one row is required because the main product itself may be among the
                // results.
                if (attributeTableModel != null && attributeTableModel.AttributeTables.Count > 1)
                {

                    // CategoryAttribute rows for the product's parent and category decide which
                    // attributes appear in the table and in what order.
                    var CategoryAttributes = DbContext.Query<CategoryAttribute>().Where(x => x.ParentID == productModel.ParentID && x.CategoryID == productModel.CategoryID).ToList();
                    if (CategoryAttributes != null && CategoryAttributes.Any() && attributeTableModel.AttributeTables.Count > 0)
                    {

                        var productModels = new List<ProductCompareModels>();
                        //自身
                        var selfModel = new ProductCompareModels()
                        {
                            ProductID = productModel.PID.Value,
                            PartNo = productModel.PartNo,
                            PartNoUrl = UrlHandler.GetUrl(new Product() { ProductID = productModel.PID.Value, PartNo = productModel.PartNo, MFG = productModel.MFG }, LinkLocation.ProductDetail),
                            MFG = productModel.MFG,
                            MFGUrl =  UrlHandler.GetUrl(new ManufacturerDto() { CustomName = System.Text.RegularExpressions.Regex.Replace(productModel.MFG, @"[^\p{L}0-9]", "") }, LinkLocation.MFGDetail),
                            Image = selfImage,
                            Category = productModel.Category,
                            Package = productModel.Package,
                            Description = productModel.Description
                        };
                        // Attribute names are matched ignoring case; an attribute the product
                        // lacks is left out, so rows can hold different numbers of entries.
                        CategoryAttributes.ForEach(f =>
                        {
                            var Attr = productModel.AttributeDetails.FirstOrDefault(o => o.AttributeName.Equals(f.AttributeName, StringComparison.OrdinalIgnoreCase));
                            if (Attr != null)
                            {
                                selfModel.CompareAttributes.Add(new CompareAttributeModel() { AttributeName = Attr.AttributeName, AttributeVal = Attr.AttributeValue });
                            }
                        });
                        productModels.Add(selfModel);

                        int count = 0;
                        foreach (AttributeTableDto attributeTable in attributeTableModel.AttributeTables)
                        {
                            // count grows only for rows whose part number differs from the main
                            // product; rows with the same part number are skipped without using up
                            // returnCount.
                            if (count >= returnCount) break;
                            if (attributeTable.MFGPartNo != productModel.PartNo)
                            {
                                // Only rows with a different part number reach here, so
                                // CompareView is always "MAIN VS OTHER". The manufacturer URL uses
                                // the name stripped of every character that is not a letter or
                                // digit, e.g. "Alpha-Beta Ltd." becomes "AlphaBetaLtd".
                                var currentProduct = new ProductCompareModels()
                                {
                                    ProductID = attributeTable.PID,
                                    PartNo = attributeTable.MFGPartNo,
                                    PartNoUrl = UrlHandler.GetUrl(new Product() { ProductID = attributeTable.PID, PartNo = attributeTable.MFGPartNo, MFG = attributeTable.MFG }, LinkLocation.ProductDetail),
                                    MFG = attributeTable.MFG,
                                    MFGUrl = UrlHandler.GetUrl(new ManufacturerDto() { CustomName = System.Text.RegularExpressions.Regex.Replace(attributeTable.MFG, @"[^\p{L}0-9]", "") }, LinkLocation.MFGDetail),
                                    Image = attributeTable.PicUrl,
                                    CompareView = attributeTable.MFGPartNo == productModel.PartNo ? "" : $"{productModel.PartNo} VS {attributeTable.MFGPartNo}",
                                    Category = attributeTable.Category,
                                    Package = attributeTable.ProductAttributes.FirstOrDefault(p => p.AttributeName == "Package / Case")?.AttributeValue ?? "",
                                    Description = attributeTable.Description
                                };
                                CategoryAttributes.ForEach(f =>
                                {
                                    var Attr = attributeTable.ProductAttributes.FirstOrDefault(o => string.Equals(o.AttributeName, f.AttributeName, StringComparison.OrdinalIgnoreCase));
                                    if (Attr != null)
                                    {
                                        currentProduct.CompareAttributes.Add(new CompareAttributeModel() { AttributeName = Attr.AttributeName, AttributeVal = Attr.AttributeValue });
                                    }
                                });
                                productModels.Add(currentProduct);
                                count++;
                            }
                        }
                        // The main row's CompareView is not set here; while it is null it sorts
                        // before any text, so the main row comes first and the others follow in
                        // CompareView order.
                        return productModels.OrderBy(o => o.CompareView).ToList();
                    }
                }
            }

            return null;
        }
        #endregion
        #region 参数筛选
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<FilterAttributeResult> GetFilterAttributeResult(ProductQuery query)
        {
            // Builds the attribute filter panel in two stages. First, search/attributesyncv2
            // returns the attribute names for the current filters. Then search/getattrvaluebyname
            // is called once per attribute for its values, so 12 attributes cost 13 remote calls.
            FilterAttributeResult result = new FilterAttributeResult();
            AttributeSyncParameter attributeSyncParameter = new AttributeSyncParameter
            {
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = query.CategoryID,
                Attributes = query.Attributes
            };
            AttributesRespModel attributesRespModel = await EBClient.PostAsync<AttributeSyncParameter, AttributesRespModel>("search/attributesyncv2", attributeSyncParameter);
            AttributeSyncParameter attributeSyncParameter1 = new AttributeSyncParameter();
            AttributesValuesListModel attributesValuesListModel = new AttributesValuesListModel();
            for (int i = 0; i < attributesRespModel.Attributes.Count; i++)
            {
                attributeSyncParameter1 = new AttributeSyncParameter
                {
                    KeyWord = query.PartNo,
                    MFGID = query.MFGIDs,
                    CategoryID = query.CategoryID,
                    Attributes = query.Attributes,
                    AttrName = attributesRespModel.Attributes[i].Name
                };
                attributesValuesListModel = await EBClient.PostAsync<AttributeSyncParameter, AttributesValuesListModel>("search/getattrvaluebyname", attributeSyncParameter1);
                // A null or empty value reply keeps whatever values the first reply carried for
                // that attribute.
                if (attributesValuesListModel != null && attributesValuesListModel.AttributesValues.Count > 0)
                {
                    attributesRespModel.Attributes[i].AttributesValues = attributesValuesListModel.AttributesValues;
                }
            }
            if (attributesRespModel.Attributes.IsListEmpty())
            {
                return result;
            }
            //如果上架制造商为无限级别，需要去掉空数据
            var attributeRespList = attributesRespModel.Attributes.Where(w => w != null).ToList();
            List<AttributeOutputDto> attributeList = new List<AttributeOutputDto>();
            attributeRespList.ForEach(a =>
            {
                AttributeOutputDto attribute = new AttributeOutputDto();
                attribute.AttributeName = a.Name;
                var attributeValues = a.AttributesValues;
                // Attributes without any values are left out of the panel, and each value keeps
                // only its text in V.
                if (attributeValues != null && attributeValues.Any())
                {
                    List<AttributeValueOutputDto> attributeValueList = new List<AttributeValueOutputDto>();
                    attributeValues.ForEach(v =>
                    {
                        AttributeValueOutputDto attributeValue = new AttributeValueOutputDto();
                        attributeValue.V = v.Value;
                        attributeValueList.Add(attributeValue);
                    });
                    attribute.List = attributeValueList;
                    attributeList.Add(attribute);
                }
            });
            result.AttributeList = attributeList;
            return result;
        }
        #endregion
        #region 厂商筛选
        /// <summary>
        /// 获取厂商
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<List<ManufacturerOutputDto>> GetFilterMfgResult(ProductQuery query)
        {

            // Builds the manufacturer filter list for the current filters from search/mfgsync.
            // Each label adds the product count, e.g. "Alpha" with 42 products becomes
            // "Alpha(42)"; an empty reply gives an empty list.
            List<ManufacturerOutputDto> mfgList = new List<ManufacturerOutputDto>();
            MFGSyncParameter mFGSyncParameter = new MFGSyncParameter
            {
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = query.CategoryID,
                Attributes = query.Attributes
            };
            MFGRespModel mFGRespModel = await EBClient.PostAsync<MFGSyncParameter, MFGRespModel>("search/mfgsync", mFGSyncParameter);
            if (!mFGRespModel.MFGs.IsListEmpty())
            {
                foreach (MFGResp item in mFGRespModel.MFGs)
                {
                    ManufacturerOutputDto mfg = new ManufacturerOutputDto();
                    mfg.MfgID = item.MFGID.ToInt32();
                    mfg.MfgName = item.MFG + "(" + item.MFGNumber.ToString() + ")";
                    mfg.CustomName = item.MFG.GetStand().GetTrim();
                    mfg.GoodsCount = item.MFGNumber.ToInt32();
                    mfgList.Add(mfg);
                }
            }
            return mfgList;
        }
        #endregion
        #region 分类筛选
        public async Task<List<PCategoryOutputDto>> GetFilterCategoryResult(ProductQuery query)
        {
            // Builds the category filter tree for the current filters from search/categorysync,
            // and returns null when the reply has no categories.
            CategorySyncParameter categorySyncParameter = new CategorySyncParameter
            {
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = query.CategoryID,
                Attributes = query.Attributes
            };
            CategoryRespModel categoryRespModel = await EBClient.PostAsync<CategorySyncParameter, CategoryRespModel>("search/categorysync", categorySyncParameter);
            if (categoryRespModel.CategoryResps.IsListEmpty())
            {
                return null;
            }
            var categoryRespList = categoryRespModel.CategoryResps;
            // The flat child rows are grouped by parent id and parent name, giving one parent
            // entry per distinct pair.
            var pcategoryList = categoryRespList.GroupBy(a => new
            {
                a.ParentID,
                a.ParentCategory
            }).Select(a => new PCategoryOutputDto()
            {
                CategoryID = a.Key.ParentID,
                CategoryName = a.Key.ParentCategory
            }).ToList();
            List<CategoryOutputDto> categoryList = new List<CategoryOutputDto>();
            categoryRespList.MapTo(categoryList);
            // Each parent gets its standard custom name, its link and the children whose ParentID
            // equals its id. Child links also carry the current filters through ConvertPramStr,
            // while parent links do not.
            foreach (var item in pcategoryList)
            {
                item.CustomName = item.CategoryName.ToStandName();
                item.LinkUrl = UrlHandler.GetUrl(item, LinkLocation.SearchCategory);
                item.ChildList = new List<CategoryOutputDto>();
                var childCategoryRespList = categoryList.Where(a => a.ParentID == item.CategoryID).ToList();
                foreach (var child in childCategoryRespList)
                {
                    child.LinkUrl = UrlHandler.GetUrl(child, LinkLocation.SearchCategory) + ConvertPramStr(query);
                }
                item.ChildList.AddRange(childCategoryRespList);
            }
            return pcategoryList;
        }
        #endregion

        #region 分类数量
        /// <summary>
        /// Counts products that match the current filters in one category through
        /// search/searchprototalcount. It applies the same page-50 cap, here with status 403, and
        /// needs a positive CategoryID or it returns 400.
        /// </summary>
        public async Task<int> StatisticsSemilarCount(ProductQuery query)
        {
            //分页限制
            if (query.Page > 50)
            {
                throw new HttpException(403, "From+Size必须小于等于1000");
            }
            query.Size = 20;
            if (query.CategoryID <= 0)
            {
                throw new HttpException(400, "无效请求");
            }

            ProCountParameters proCountParameters = new ProCountParameters
            {
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                CategoryID = query.CategoryID,
                Attributes = query.Attributes
            };
            var proCountRespModel = await EBClient.PostAsync<ProCountParameters, ProCountRespModel>("search/searchprototalcount", proCountParameters);
            // A null reply counts as 0.
            return proCountRespModel?.TotalCount.ToInt32() ?? 0;
        }
        #endregion

        /// <summary>
        /// 产品详情页查看数据手册
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<ProductDetailViewModel> GetDataSheet(DetailQuery query)
        {
            // Serves the datasheet view of a product. It runs the same parameter check as
            // GetDetail, then a secret-key gate, one detail request and a view record. It fills
            // only the related, keyword, article and file blocks.
            ProductDetailViewModel result = new ProductDetailViewModel();
            if (query.ProductID.ToInt32() <= 0 || query.PartNo.IsEmpty() || query.MFG.IsEmpty())
            {
                throw new HttpException(404, "参数无效");
            }

            // A key not found in SecretKeys returns an empty model rather than an error.
            if (!SecretKeys.Contains(query.SecretKey))
            {
                return result;
            }

            var productRequest = new ProductRequest()
            {
                PID = query.ProductID,
                MFGPartNo = query.PartNo,
                MFG = query.MFG
            };
            var productRequestNew = new ProductRequestNew()
            {
                RelatedProductCount = 20,
                AssociateProductCount = 10,
                PopProductCount = 10,
                DetailsParameters = productRequest
            };
            DatailsModelNew datailsModel = await EBClient.PostAsync<ProductRequestNew, DatailsModelNew>("details/productdetailalljak", productRequestNew);
            // Unlike GetDetail, a redirect product in the reply is not followed, and a null reply
            // or a missing model both become the same 404.
            var productModel = datailsModel?.DatailsDto?.ProductModel;
            if (productModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }
            ProductEx productEx = new ProductEx();
            productModel.MapTo(productEx);
            //添加浏览记录
            await AddBrowserHistory(productEx);
            var productIds = new List<ProductEx>();
            result.Product = productEx;
            productIds.Add(result.Product);
            //详情左下角版块-其他料号
            var relatedProductModel = datailsModel.RelatedProductDto;
            if (relatedProductModel.RelatedProductInfos != null)
            {
                List<ProductEx> relatedProductList = new List<ProductEx>();
                relatedProductModel.RelatedProductInfos.MapTo(relatedProductList);

                result.RelatedProductList = relatedProductList;
                productIds.AddRange(relatedProductList);
            }
             
            //关键词搜索
            result.Prefix = productEx.PartNo.SubStr(5);
            var otherIncludeModel = datailsModel.OtherIncludeDto;
            if (otherIncludeModel.Products != null)
            {
                List<ProductEx> keywordProductList = new List<ProductEx>();
                otherIncludeModel.Products.MapTo(keywordProductList);

                result.KeywordProductList = keywordProductList;
                productIds.AddRange(keywordProductList);
            }


            // Prices, links and manufacturers for the main, related and keyword products are
            // filled in this single call.
            HandleData(productIds);
            //相关应用
            result.ArticleList = GetRelatedArticleListByProductId(productEx.ProductID, 3);
            //产品文件
            var groupList = new List<FileGroup>();
            if (productModel.ResFilesGroup.Any())
            {

                productModel.ResFilesGroup.ForEach(a =>
                {
                    var group = new FileGroup();
                    group.GroupName = a.TypeName;
                    group.FileList = a.ResFiles.Select(f => new SingleFile()
                    {
                        FileName = f.ResName,
                        FileUrl = f.ResUrl
                    }).ToList();
                    groupList.Add(group);
                });
                result.GroupList = groupList;
            }

            return result;
        }
        public async Task<RedirectPDFGetModel> RedirectPDF(string path)
        {
            // The path is sent to the getpdfauth endpoint and the reply is returned unchanged,
            // null included.
            RedirectPDFRequestModel r = new RedirectPDFRequestModel()
            {
                Path = path
            };
            return await EBClient.PostAsync<RedirectPDFRequestModel, RedirectPDFGetModel>("/product/getpdfauth", r);
        }
        /// <summary>
        /// 通过产品编号相关联的所有文章
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ArticleEx> GetRelatedArticleListByProductId(int? productId, int count = 10)
        {
            // Takes the count newest product–article links by CreateTime, then loads those
            // articles in the current language. It returns null when the product has no links, and
            // can return fewer than count articles when some have no row in _Language.
            var argQuery = DbContext.Query<ArticleProduct>().Where(a => a.ProductID == productId);
            List<string> articleNos = argQuery.OrderByDesc(a => a.CreateTime).Take(count).Select(a => a.ArticleNo).ToList();
            if (articleNos.IsListEmpty())
            {
                return null;
            }
            // The loaded articles are not re-sorted by the link dates.
            return DbContext.Query<ArticleEx>().Where(a => articleNos.Contains(a.ArticleNo) && a.Language == _Language).ToList();
        }
        /// <summary>
        /// 产品比较
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<ProductCompareViewModel> Compare(CompareQuery query)
        {
            // Builds the comparison page for the requested products, asking the API for at most
            // five. An empty reply, or any exception in the whole try block, gives a model whose
            // only content is a redirect to "/".
            var result = new ProductCompareViewModel();
            if (query.ProductList.IsListEmpty())
            {
                // An empty or null product list raises a Warning before the try block, so it is
                // not turned into a redirect.
                throw new Warning("请传入待比较产品");
            }
            try
            {
                ProductParameters productParameters = new ProductParameters();
                productParameters.ParametersPidPartNos = new List<ParametersPidPartNos>();
                query.ProductList.ForEach(a =>
                {
                    var param = new ParametersPidPartNos();
                    param.PID = a.ProductID;
                    param.PartNo = a.PartNo;
                    productParameters.ParametersPidPartNos.Add(param);
                });
                productParameters.Limit = 5;
                var comparisonModel = await EBClient.PostAsync<ProductParameters, ComparisonModel>("product/comparison", productParameters);
                if (comparisonModel == null || comparisonModel.ComparisonPros.Count == 0)
                {
                    result.RedirectUrl = "/";
                    return result;
                }
                var productList = comparisonModel.ComparisonPros.MapTo<List<ProductEx>>();
                // Products are put back in request order by their index in productIDs; an id the
                // request does not contain has index -1 and sorts first.
                var productIDs = query.ProductList.Select(a => a.ProductID).ToArray();
                //根据页面产品顺序排列 
                productList = productList.OrderBy(t => Array.IndexOf(productIDs, t.ProductID)).ToList();
                List<string> attributeNames = new List<string>();
                comparisonModel.ComparisonPros.ForEach(a =>
                {
                    // attributeNames collects every attribute name of every product; Distinct
                    // keeps first occurrences, so columns follow the order in which names first
                    // appear.
                    attributeNames.AddRange(a.AttributeDetails.Select(ad => ad.AttributeName));
                });
                attributeNames = attributeNames.Distinct().ToList();
                HandleData(productList);
                var productList2 = new List<CompareProductEx>();
                productList.MapTo(productList2);

                //检查属性值是否不一致
                var sharedDic = new Dictionary<string, string>();
                // The first product to reach an attribute sets its reference value. Any later
                // product with a different value, including a missing value against a present one,
                // marks the name as not shared. Example: A "5V", B "5V", C "3.3V" makes Voltage
                // not shared.
                var noSharedAttributeNames = new List<string>();
                productList2.ForEach(a =>
                {
                    // The attribute details of the ComparisonPros entry with the same PID supply
                    // this product's values; names it lacks get a null value.
                    var attributes = comparisonModel.ComparisonPros.FirstOrDefault(c => c.PID == a.ProductID).AttributeDetails;
                    var attributeOutputList = new List<AttributeOutputDto>();
                    foreach (var attributeName in attributeNames)
                    {
                        var value = attributes.FirstOrDefault(attr => attr.AttributeName == attributeName)?.AttributeValue;
                        attributeOutputList.Add(new AttributeOutputDto()
                        {
                            AttributeName = attributeName,
                            AttributeValue = value
                        });
                        //检查属性有没有共用
                        if (!sharedDic.ContainsKey(attributeName))
                        {
                            sharedDic[attributeName] = value;
                        }
                        else
                        {
                            if (sharedDic[attributeName] != value)
                            {
                                noSharedAttributeNames.Add(attributeName);
                            }
                        }
                    }
                    a.AttributeList = attributeOutputList;
                });
                result.ProductList = productList2;
                result.AttributeNames = attributeNames;
                // Shared names are those never marked different; duplicates in
                // noSharedAttributeNames make no difference to Except.
                result.SharedAttributeNames = attributeNames.Except(noSharedAttributeNames).ToList();
                //重定向地址要取
                if (productList2.Count >= 1)
                {
                    // PartNo is the first product after reordering, and AlternativeParts joins the
                    // rest; e.g. products A, B, C give PartNo "A" and AlternativeParts "B,C".
                    result.PartNo = productList2[0].PartNo;
                }
                //搜索地址
                if (productList2.Count > 1)
                {
                    var productList3 = productList2.Skip(1).Select(a => a.PartNo).ToArray();
                    result.AlternativeParts = string.Join(",", productList3);
                }
                //客户端filter切换当前产品时刷新其他推荐产品，此产品=当前列表中第一位产品，根据该产品参数同类产品的随机排序
                var proDetails = comparisonModel.ComparisonPros.FirstOrDefault(c => c.PID == query.ProductList[0].ProductID);
                // Recommendations are based on the first requested product, rebuilt as a
                // ProductModel so GetProductCompareModelsList can be reused with up to six
                // candidates.
                if (proDetails != null)
                {
                    var p = new ProductModel()
                    {
                        PID = proDetails.PID,
                        CategoryID = proDetails.CategoryID,
                        ParentID = proDetails.ParentID,
                        PartNo = proDetails.PartNo,
                        MFG = proDetails.MFG,
                        PicList = proDetails.PicList,
                        AttributeDetails = proDetails.AttributeDetails.MapTo(new List<AttributeList>())
                    };
                    // Products already being compared are removed, and a null result becomes an
                    // empty list.
                    var productCompareModels = ((await GetProductCompareModelsList(p, 6)) ?? new List<ProductCompareModels>()).Where(p => !query.ProductList.Select(pl => pl.ProductID).Contains(p.ProductID)).ToList();
                    result.OtherProductList = productCompareModels.Select(c => c.MapTo(new CompareProductItem())).ToList();
                }
            }
            catch (Exception)
            {
                result.RedirectUrl = "/";
            }
            return result;
        }
        #region 相关料号 

        public async Task<List<ProductEx>> AutoPart(string partNo, bool needQty = false, bool needPrice = false, bool needUrl = false, int count = 10)
        { 
            // Asks details/associate for up to count products for the given part-number text;
            // empty text raises a Warning with a configured message.
            if (string.IsNullOrEmpty(partNo))
            {
                throw new Warning(_configData.WarningMsg.txt63);
            }
            List<ProductEx> productList = new List<ProductEx>();
            var associateParameter = new AssociateParameter
            {
                PrePartNo = partNo,
                Limit = count
            };
            var res = await EBClient.PostAsync<AssociateParameter, OtherInclude>("details/associate", associateParameter);
            if (res == null || res.Products.IsListEmpty())
            {
                return productList;
            }
            res.Products.MapTo(productList);
            // HandleData runs without manufacturer data, so CMFG is the MFG name; links and prices
            // follow the caller's flags.
            HandleData(productList, needUrl, false, needPrice);
            if (needQty)
            {
                // needQty keeps only products with stock above zero, filtered after pricing, so
                // the result can be shorter than count.
                productList = productList.Where(a => a.MallQty > 0).ToList();
            }
            return productList;
        }
        #endregion
        #region 推荐产品 
        /// <summary>
        /// 请求api获取产品
        /// </summary>
        /// <param name="productRequsts"></param>
        /// <returns></returns>
        public async Task<List<ProductResponse>> GetApiProducts(List<ProductRequest> productRequsts)
        {
            // Wraps the request list in ProductRequstModel for product/getproducts and returns the
            // reply as is.
            var productRequest = new ProductRequstModel();
            productRequest.ProductRequsts = productRequsts;
            return await EBClient.PostAsync<ProductRequstModel, List<ProductResponse>>("product/getproducts", productRequest);
        }
        /// <summary>
        /// 请求api获取产品，结果转换成本地类型
        /// </summary>
        /// <param name="productRequsts"></param>
        /// <returns></returns>
        public async Task<List<ProductEx>> RequestProducts(List<ProductRequest> productRequsts)
        {
            var productExList = new List<ProductEx>();
            // Returns an empty list for empty input or an empty reply, and otherwise the mapped
            // products, with no HandleData pass.
            if (productRequsts.IsListEmpty())
            {
                return productExList;
            }
            var productResList = await GetApiProducts(productRequsts);
            if (productResList.IsListEmpty())
            {
                return productExList;
            }
            productResList.MapTo(productExList);
            return productExList;
        }
        /// <summary>
        /// 根据产品ID从ES查询
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public List<ProductEx> GetESProducts(List<int?> productIds)
        {
            // Loads product documents from "productindex" by ProductID with a terms query whose
            // size equals the number of ids, so one page covers them all. Unknown ids are simply
            // absent. The list follows the search response order, and callers that need input
            // order re-sort it, as GetRecentlyViewedProductList does.
            var list = new List<ProductEx>();
            //产品ID无记录
            if (productIds.IsListEmpty())
            {
                return list;
            }
            var products = CommonHandler.client.Search<Product>(p => p.Index("productindex").Query(a => a.Terms(tms => tms.Field(fd => fd.ProductID).Terms(productIds))).Take(productIds.Count)).Documents.ToList();
            if (products.IsListEmpty())
            {
                return list;
            }
            products.MapTo(list);
            return list;
        }
        /// <summary>
        /// 在已有ES返回结果基础上，批量取价格
        /// </summary>
        /// <param name="productIds"></param>
        /// <param name="onlyProductPrice"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<AbstractPrice> GetProductPriceListByIds(List<int?> productIds, bool onlyProductPrice = false, int count = 0)
        {
            // Returns price records for the given ids by merging Elasticsearch price documents
            // with CustomPrice rows. With onlyProductPrice the raw documents are returned.
            // Otherwise a custom row that enables price wins, and a custom row that enables only
            // quantity overrides stock and order rules on the platform record. Other products use
            // the platform record, with MOQ and SPQ settings taken from any custom row. Ids with
            // neither record are left out.
            List<AbstractPrice> list = new List<AbstractPrice>();
            if (productIds.IsListEmpty())
            {
                return list;
            }
            // Null ids are dropped first so the terms query and the database Contains see only
            // real ids.
            productIds = productIds.Where(a => a.HasValue).ToList();
            if (productIds.IsListEmpty())
            {
                return list;
            }
            // The search size is count when it is positive, otherwise the number of ids.
            var response = CommonHandler.client.Search<ProductPrice>(p => p.Index("productpriceindex")
                .Query(q => q.Terms(tms => tms.Field(fd => fd.ProductID).Terms(productIds.Select(s => s.Value))))
            .Take(count > 0 ? count : productIds.Count));
            List<ProductPrice> productPriceList = response.Documents.ToList();
            //只取PlatformProductPrice
            if (onlyProductPrice)
            {
                list.AddRange(productPriceList);
                return list;
            }
            // All custom-price rows for these ids are read in one query and matched in memory
            // below.
            List<CustomPrice> customPriceList = DbContext.Query<CustomPrice>().Where(a => productIds.Contains(a.ProductID)).ToList();
            productIds.ForEach(productId =>
            {
                //自定义价格
                var customPrice = customPriceList.FirstOrDefault(a => a.ProductID == productId);
                //Platform价格
                var productPrice = productPriceList.FirstOrDefault(a => a.ProductID == productId);
                if (customPrice != null)
                {
                    if (customPrice.EnabledPrice || customPrice.EnabledQty)
                    {
                        // Example: a custom row with EnabledPrice true and EnabledQty false, plus
                        // a platform record with MallQty 500, returns the custom price with
                        // MallQty 500; without a platform record MallQty becomes null.
                        if (customPrice.EnabledPrice)
                        {
                            if (!customPrice.EnabledQty)
                            {
                                //限价不限量
                                customPrice.MallQty = productPrice?.MallQty;
                            }
                            list.Add(customPrice);
                            return;
                        }
                        //限量不限价
                        else
                        {
                            // Quantity-only override: the platform record keeps its prices but
                            // takes stock, MOQ, SPQ, their flags and lead time from the custom
                            // row.
                            if (customPrice.EnabledQty)
                            {
                                if (productPrice != null)
                                {
                                    productPrice.MallQty = customPrice.MallQty;
                                    productPrice.MOQ = customPrice.MOQ;
                                    productPrice.SPQ = customPrice.SPQ;
                                    productPrice.EnabledMOQ = customPrice.EnabledMOQ;
                                    productPrice.EnabledSPQ = customPrice.EnabledSPQ;
                                    productPrice.LeadTime = customPrice.LeadTime;
                                    //清除非最优惠价格记录方法
                                    ClearPriceGrads(productPrice);
                                    list.Add(productPrice);
                                    return;
                                }
                                else
                                {
                                    // Without a platform record the custom row itself is returned
                                    // with PriceModel set to 0.
                                    customPrice.PriceModel = 0;
                                    list.Add(customPrice);
                                    return;
                                }
                            }
                        }
                    }
                }
                //使用Product价格
                if (productPrice != null)
                {
                    // Reached when there is no custom row or it enables neither price nor
                    // quantity; such a row still supplies MOQ, SPQ and their enable flags.
                    if (customPrice != null)
                    {
                        productPrice.MOQ = customPrice.MOQ;
                        productPrice.SPQ = customPrice.SPQ;
                        productPrice.EnabledMOQ = customPrice.EnabledMOQ;
                        productPrice.EnabledSPQ = customPrice.EnabledSPQ;
                    }
                    // A platform record that is not enabled has its quantity and price breaks
                    // cleared, and is still added to the list.
                    if (!productPrice.IsEnabled.GetValueOrDefault())
                    {
                        ClearPriceGrads(productPrice);
                    }
                    list.Add(productPrice);
                }
            });
            return list;
        }
        /// <summary>
        /// 清除非最优惠价格记录方法
        /// </summary>
        /// <param name="productPrice"></param>
        public void ClearPriceGrads(ProductPrice productPrice)
        {
            // Clears Qty1 to Qty8 and Price1 to Price8 by reflection when IsEnabled does not read
            // as true. ProductPrice must keep all sixteen properties under exactly these names,
            // since a missing one makes GetProperty return null and SetValue then throws.
            if(productPrice.IsEnabled.ToBooleanHasNull()==false)
            { 
                Type t = productPrice.GetType();
                for (int i = 0; i < 8; i++)
                {
                    if (i < 8)
                    {
                        t.GetProperty("Qty" + (i + 1).ToString()).SetValue(productPrice, null);
                        t.GetProperty("Price" + (i + 1).ToString()).SetValue(productPrice, null);
                    }
                }
            }
         
        }
        /// <summary>
        /// 给产品赋予价格、厂商、Url地址
        /// </summary>
        /// <param name="list"></param>
        /// <param name="needUrl"></param> 
        /// <param name="needMfg"></param>
        /// <param name="needPrice"></param> 
        public void HandleData(List<ProductEx> list, bool needUrl = true, bool needMfg = true, bool needPrice = true)
        {
            // Enriches product lists in place and is the shared last step of the search, detail
            // and comparison methods. A null or empty list returns at once. Prices are always
            // looked up. Manufacturers, promotions, exchange rates and price formulas are loaded
            // once up front only when needMfg or needPrice ask for them, and each product is then
            // handled in a single pass.
            if (list.IsListEmpty())
            {
                return;
            }

            // Products without an id are left out of the price lookup and so get no price record.
            var productIds = list.Where(a => a.ProductID.HasValue).Select(a => a.ProductID).ToList();
            var productPriceList = GetProductPriceListByIds(productIds, false);
            var manufacturerList = new List<ManufacturerEx>();
            if (needMfg)
            {
                List<string> mfgs = list.Select(a => a.MFG).ToList();
                var allBrands = RedisHelper.Get<List<ManufacturerEx>>("AllBrands");
                // Manufacturer records come from the cached "AllBrands" list and match by exact
                // MfgName.
                manufacturerList = allBrands.Where(a => mfgs.Contains(a.MfgName)).ToList();
            }
            var promotionProductList = new List<PromotionProduct>();
            var exchangeRateList = new List<ExchangeRate>();
            var priceFormulaList = new List<PriceFormula>();
            if (needPrice)
            {
                //满足条件的促销PID列表
                var pids = DbContext.Query<Promotion>().Where(a => a.IsEnabled == true
                        && a.EffectiveTime < DateTime.Now
                        && a.ExpirationTime > DateTime.Now).Select(a => a.PID).ToList();
                // Active promotions are those enabled with EffectiveTime before now and
                // ExpirationTime after now; only ProductID and Deduction are kept from their
                // product rows.
                promotionProductList = DbContext.Query<PromotionProduct>().Where(a => pids.Contains(a.PID) && productIds.Contains(a.ProductID)).Select(a => new PromotionProduct()
                {
                    ProductID = a.ProductID,
                    Deduction = a.Deduction
                }).ToList();
                // Exchange rates and price formulas come from the cache and feed the currency and
                // grade calculations below.
                exchangeRateList = RedisHelper.Get<List<ExchangeRate>>("ExchangeRate");
                priceFormulaList = RedisHelper.Get<List<PriceFormula>>("PriceFormula");
            }
            list.ForEach(product =>
            {

                if (needUrl)
                {
                    product.ProductUrl = UrlHandler.GetUrl(product, LinkLocation.ProductDetail);
                }
                //需要厂商，但是没厂商数据还是取出来
                if (needMfg)
                {
                    var manufacturer = manufacturerList?.FirstOrDefault(a => a.MfgName == product.MFG);
                    if (manufacturer != null)
                    {
                        product.Manufacturer = manufacturer;
                    }
                    else
                    {
                        // A manufacturer missing from the cache gets a ManufacturerDto built from
                        // the MFG name and its ToStandName form, so MfgUrl can still be built.
                        product.Manufacturer = new ManufacturerDto() { MfgName = product.MFG, CustomName = product.MFG.ToStandName() };
                    }
                    product.MfgUrl = UrlHandler.GetUrl(product.Manufacturer, LinkLocation.MFGDetail);
                }
                // With needMfg false the && stops before Manufacturer is read and CMFG is the MFG
                // name; a hidden manufacturer (IsHide 1) gives "Original".
                product.CMFG = needMfg && product.Manufacturer.IsHide == 1 ? "Original" : product.MFG;
                //取促销折扣
                PromotionProduct promotionProduct;
                if (needPrice)
                {
                    promotionProduct = promotionProductList?.FirstOrDefault(a => a.ProductID == product.ProductID);
                    if (promotionProduct != null)
                    {
                        product.Discount = promotionProduct.Deduction;
                    }
                }
                //取价格和库存
                var productPrice = productPriceList?.FirstOrDefault(a => a.ProductID == product.ProductID);
                if (productPrice != null)
                {
                    product.Currency = productPrice.Currency;
                    product.MallQty = productPrice.MallQty;
                    // MOQ and SPQ are taken only when their enable flags are on and the value is
                    // above zero.
                    if (productPrice.EnabledMOQ.ToBooleanHasNull() && productPrice.MOQ.ToInt32() > 0)
                    {
                        product.MOQ = productPrice.MOQ;
                    }
                    if (productPrice.EnabledSPQ.ToBooleanHasNull() && productPrice.SPQ.ToInt32() > 0)
                    {
                        product.SPQ = productPrice.SPQ;
                    }
                    if (needPrice)
                    {
                        // Two rates are computed from the product's currency, one to the session
                        // currency _Currency and one to USD, and both go to CalcProductGrads to
                        // build the grade list.
                        decimal exchangeRateFrom = commonService.CalcExchangeRate(product.Currency, _Currency, exchangeRateList); //汇率,从r_currency取
                        decimal exchangeRateTo = commonService.CalcExchangeRate(product.Currency, Currency.USD.ToString(), exchangeRateList); //汇率,从r_currency取
                        commonService.CalcProductGrads(product, productPrice, priceFormulaList, exchangeRateFrom, exchangeRateTo, 5);
                    }
                    else
                    {
                        // Without pricing, MOQ comes from the first quantity break, or 1 when that
                        // is null.
                        product.MOQ = productPrice.Qty1 ?? 1;
                    }
                } 
                // MOQ is at least 1, and an unset or non-positive OrderQty starts at MOQ.
                if (product.MOQ.ToInt32() <= 0)
                {
                    product.MOQ = 1;
                }
                if (product.OrderQty.ToInt32() <= 0)
                {
                    product.OrderQty = product.MOQ.ToInt32();
                }
                //倍增处理
                if (product.SPQ > 1)
                {
                    // OrderQty is rounded up to the next SPQ multiple: 25 with SPQ 10 has gap 5
                    // and becomes 25 - 5 + 10 = 30, while 30 stays 30.
                    var gap = product.OrderQty % product.SPQ;
                    if (gap > 0)
                    {
                        product.OrderQty = product.OrderQty - product.OrderQty % product.SPQ + product.SPQ;
                    }
                }
                // The stock cap runs after rounding, so 30 with MallQty 28 becomes 28, and no
                // stock gives 0.
                if (product.OrderQty.ToInt32() > product.MallQty.ToInt32())
                {
                    product.OrderQty = product.MallQty.ToInt32();
                }
                if (needPrice)
                {
                    //取当前数量对应价格
                    decimal price = commonService.GetNTaxPrice(product.OrderQty.ToInt32(), product.GradsJson);
                    product.OrderPrice = price;
                    product.ItemAmount = product.OrderQty.ToDecimal() * product.OrderPrice.ToDecimal();
                }
                if (product.ParentCategory != null)
                {
                    product.ParentCategory = product.ParentCategory.ToStandName();
                }
                //增加leadTimeQty>=100的样品
                var customPrice = DbContext.Query<CustomPrice>().FirstOrDefault(a => a.ProductID == product.ProductID);
                if (customPrice != null && customPrice.EnabledLeadTimeQty)
                {
                    product.EnabledLeadTimeQty = customPrice.EnabledLeadTimeQty;
                    product.LeadTime = customPrice.LeadTime;
                    product.LeadTimeQty = customPrice.LeadTimeQty;
                }
            });
        } 
        #endregion
        #region 按类型获取客制化产品
        /// <summary>
        /// 按类型获取客制化产品
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetProductListByType(ProductFilterType type, int count = 0)
        {

            // Picks custom products by flag (featured, hot or new), or all of them for any other
            // type. With count above zero a random sample of that size is taken by ordering on a
            // new Guid. The product documents are then loaded from Elasticsearch.
            var query = DbContext.Query<CustomProduct>();
            if (type == ProductFilterType.Featured)
            {
                query = query.Where(a => a.IsFeatured == true);
            }
            else if (type == ProductFilterType.Hot)
            {
                query = query.Where(a => a.IsHot == true);
            }
            else if (type == ProductFilterType.New)
            {
                query = query.Where(a => a.IsNew == true);
            }
            List<CustomProduct> customProductList = new List<CustomProduct>();
            if (count > 0)
            {

                customProductList = query.OrderBy(x => Guid.NewGuid()).Take(count).ToList();
            }
            else
            {
                customProductList = query.ToList();
            }
            var productIds = customProductList.Select(a => a.ProductID).ToList();
            return GetESProducts(productIds);
        }
        /// <summary>
        /// 精选产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetFeaturedProductList(int count = 20)
        {
            // The featured, hot and new lists differ only in the flag passed to
            // GetProductListByType, and none of them is passed through HandleData here.
            return GetProductListByType(ProductFilterType.Featured, count);
        }
        /// <summary>
        /// 热销产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetHotSalesProductList(int count = 20)
        {
            return GetProductListByType(ProductFilterType.Hot, count);
        }
        /// <summary>
        /// 最新产品
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetNewProductList(int count = 20)
        {
            return GetProductListByType(ProductFilterType.New, count);
        }
        #endregion
        #region 浏览人也浏览
        /// <summary>
        /// 浏览人也浏览
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetCustomerViewedProductList(int count = 5)
        {

            // Picks a random starting point: the largest viewed ProductID times a random number in
            // [0, 1). E.g. 10000 × 0.37 gives 3700, and up to count rows with a higher ProductID
            // are taken. The choice depends on neither the current product nor the user, and a
            // high draw can return fewer than count rows.
            int? maxPid = DbContext.Query<ViewedProduct>().Max(a => a.ProductID);
            double randID = maxPid.ToInt32() * new Random().NextDouble();
            //随机起始位置
            List<int?> productIds = DbContext.Query<ViewedProduct>().Where(a => a.ProductID > randID).Take(count).Select(p => p.ProductID).ToList();
            return GetESProducts(productIds);
        }
        #endregion
        #region 最近浏览的产品
        /// <summary>
        /// 购买人也购买
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ProductEx> GetCustomerPurchasedProductList(int? productId, int count = 5)
        {

            // Ranks products by how many order lines they appear on across all orders, leaving out
            // the given product and null ids, and takes the top count.
            var productIds = DbContext.Query<SalesOrderLine>().Where(a => a.ProductID != productId && a.ProductID != null)
                .GroupBy(a => a.ProductID)
                .Select(a => a.ProductID).OrderByDesc(x => Sql.Count()).Take(count).ToList();

            return GetESProducts(productIds);
        }
        /// <summary>
        /// 最近浏览的产品，用用户ID
        /// </summary>
        /// <param name="tempUID"></param>
        /// <returns></returns>
        public List<ProductEx> GetRecentlyViewedProductList(Guid? tempUID)
        {
            var list = new List<ProductEx>();
            // Reads the visitor's 20 newest view records by UID from "viewedrecordindex", the
            // index AddBrowserHistory writes to.
            var viewdRecords = CommonHandler.client.Search<ViewedRecord>(s => s.Query(q => q.Term(tms => tms.Field(fd => fd.UID).Value(tempUID))).Index("viewedrecordindex").Sort(ss => ss.Field(f => f.Field(p => p.CreateTime).Order(Nest.SortOrder.Descending))).Take(20)).Documents;
            if (viewdRecords.IsListEmpty())
            {
                return list;
            }
            var productIds = viewdRecords.Select(p => p.ProductID).ToList();
            list = GetESProducts(productIds);
            //按ES查询结果重新排序
            list = list.OrderBy(t => Array.IndexOf(productIds.ToArray(), t.ProductID)).ToList();
            return list;
        }
        #endregion
        #region 同类产品 
        /// <summary>
        /// 同类产品,根据当前料号 
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="categoryID"></param>
        /// <param name="mfg"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public async Task<List<ProductEx>> GetRelatedProductList(int? productID, int? categoryID, string mfg, int count = 20)
        {
            // Returns related products from details/relatedproduct, mapped but not passed through
            // HandleData; a null or empty reply gives an empty list.
            var productExList = new List<ProductEx>();
            var relatedParameter = new RelatedParameter()
            {
                PID = productID,
                CategoryID = categoryID,
                MFG = mfg,
                Limit = count
            };
            var res = await EBClient.PostAsync<RelatedParameter, RelatedProductModel>("details/relatedproduct", relatedParameter);
            if (res == null || res.RelatedProductInfos.IsListEmpty())
            {
                return productExList;
            }
            res.RelatedProductInfos.MapTo(productExList);
            return productExList;
        }
        #endregion
        #region 替用品
        /// <summary>
        /// 替用品
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="partNo"></param>
        /// <param name="mfg"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public async Task<List<ProductEx>> GetAlternateProductList(int? productID, string partNo, string mfg, int count = 10)
        {
            // Returns replacement products from details/replacements, mapped but not enriched; a
            // null or empty reply gives an empty list.
            var productExList = new List<ProductEx>();
            var replaceParameter = new ReplaceParameter()
            {
                PID = productID,
                MFGPartNo = partNo,
                MFG = mfg,
                Limit = count
            };
            var res = await EBClient.PostAsync<ReplaceParameter, Replacements>("details/replacements", replaceParameter);
            if (res == null || res.ReplaceProducts.IsListEmpty())
            {
                return productExList;
            }
            res.ReplaceProducts.MapTo(productExList);
            return productExList;
        }
        #endregion
        #region 关键词搜索
        /// <summary>
        /// 关键词搜索
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public async Task<List<ProductEx>> GetKeywordProductList(string prefix)
        {
            // Same associate call as AutoPart, with a fixed limit of 20 and no HandleData pass or
            // stock filter.
            var productExList = new List<ProductEx>();
            var associateParameter = new AssociateParameter()
            {
                PrePartNo = prefix,
                Limit = 20
            };
            var res = await EBClient.PostAsync<AssociateParameter, OtherInclude>("details/associate", associateParameter);
            if (res == null || res.Products.IsListEmpty())
            {
                return productExList;
            }
            res.Products.MapTo(productExList);
            return productExList;
        }
        #endregion
        /// <summary>
        /// 热门搜索
        /// </summary>
        /// <returns></returns>
        public List<PopularSearchODto> GetPopularSearchesParts(int count = 10)
        {
            // Takes count random popular-search rows, each reduced to id, part number and
            // manufacturer, and gives each a detail-page link.
            var productList = DbContext.Query<PopularSearches>().OrderBy(a => Guid.NewGuid()).Select(a => new Product()
            {
                ProductID = a.ProductID,
                PartNo = a.PartNo,
                MFG = a.MFG
            }).Take(count).ToList();
            var list = new List<PopularSearchODto>();
            if (!productList.IsListEmpty())
            {
                list = productList.MapTo(new List<PopularSearchODto>());
                list.ForEach(a =>
                {
                    a.LinkUrl = UrlHandler.GetUrl(new Product
                    {
                        ProductID = a.ProductID,
                        PartNo = a.PartNo,
                        MFG = a.MFG
                    }, LinkLocation.ProductDetail);
                });
            }
            return list;
        }
        /// <summary>
        /// 生成静态页
        /// </summary>
        public void Generate()
        {
        }
        /// <summary>
        /// 获取料号详情
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task<ProductInfoDto> GetProductInfo(ProductInfoQueryParam param)
        {
            // Returns one product's details with caller-chosen enrichment. An invalid id, part
            // number or manufacturer is a 400, and a null details reply is a 404. HandleData then
            // runs with the IsNeedUrl, IsNeedMfg and IsNeedPrice flags.
            if (param.ProductID.ToInt32() <= 0
            || param.PartNo.IsEmpty()
            || param.MFG.IsEmpty())
                throw new HttpException(400, "Invalid Parameters!");

            Entity.ProductRequest requestModel = new Entity.ProductRequest()
            {
                MFG = param.MFG,
                MFGPartNo = param.PartNo,
                PID = param.ProductID,
            };
            var productDetails = await EBClient.PostAsync<ProductRequest, DatailsModel>("details/prodetails", requestModel);
            if (productDetails == null)
                throw new HttpException(System.Net.HttpStatusCode.NotFound, "Resource Not Found!");

            var productInfoWithPriceDto = new ProductInfoDto();
            productInfoWithPriceDto.Product = productDetails.ProductModel.MapTo(new ProductEx());

            //分类TDK
            TDKConfig tdkConfig = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "ProductDetail");
            // TDK uses the same ProductDetail config as GetDetail, matched on the product's
            // category and parent category names.
            productInfoWithPriceDto.TDKMap = DbContext.Query<TDKMap>().FirstOrDefault(s => s.CategoryName == productInfoWithPriceDto.Product.Category
            && s.ParentName == productInfoWithPriceDto.Product.ParentCategory
            && s.TDKID == tdkConfig.TDKID);

            var list = new List<ProductEx>() { productInfoWithPriceDto.Product };
            HandleData(list, param.IsNeedUrl, param.IsNeedMfg, param.IsNeedPrice);
            return productInfoWithPriceDto;
        }
        /// <summary>
        /// 获取产品分页列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<PageResult<ProductEx>> GetList(ProductQuery query)
        {
            // Paged product search without SearchPart's page cap, minimum keyword length or
            // single-hit redirect. Size comes from the caller, and ParentID and
            // IsCategoryUndefined are also sent. A null reply gives an empty page result.
            var pageResult = new PageResult<ProductEx>();
            SearchParameters searchParameters = new SearchParameters()
            {
                Page = query.Page,
                Limit = query.Size,
                KeyWord = query.PartNo,
                MFGID = query.MFGIDs,
                ParentID = query.ParentID,
                CategoryID = query.CategoryID,
                IsCategoryUndefined = true,
            };
            // IsStockNum is set only when InStock reads true; otherwise the parameter keeps its
            // default.
            if (query.InStock.ToBooleanHasNull())
            {
                searchParameters.IsStockNum = true;
            }
            var searchListModel = await EBClient.PostAsync<SearchParameters, SearchListModel>("search/searchproducts", searchParameters);
            if (searchListModel == null)
            {
                return pageResult;
            }
            var result1 = searchListModel.SearchListDtos;
            List<ProductEx> productList = new List<ProductEx>();
            result1.MapTo(productList);
            HandleData(productList);

            pageResult.RecordCount = searchListModel.TotalResult.ToInt32();
            pageResult.ResultList = productList;
            pageResult.PageIndex = query.Page.ToInt32();
            pageResult.PageSize = query.Size.ToInt32();
            return pageResult;
        }

        #region CustomPrice
        /// <summary>
        /// 产品价格接口
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public CustomPriceOutputDto GetProductPrice(int? productID)
        {
            // Returns the raw platform price documents, with no custom merge and up to 10 of them,
            // together with the stored custom price; a non-positive id raises a Warning.
            if (productID.ToInt32() <= 0)
            {
                throw new Warning("未获取到记录ID");
            }
            CustomPriceOutputDto customPriceOutputDto = new CustomPriceOutputDto();
            customPriceOutputDto.PriceList = GetProductPriceListByIds(new List<int?>() { productID }, true, 10);
            customPriceOutputDto.CustomPrice = customPriceService.GetCustomPrice(productID);

            return customPriceOutputDto;
        }
        /// <summary>
        /// 静态资源接口用
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<PageResult<ProductPrice>> GetProductPricePageList(ProductPriceQuery query)
        {
            // Pages price documents directly from Elasticsearch: from = (Page - 1) × Size, so page
            // 3 of 20 starts at 40. Part number and manufacturer match as substrings through
            // "*text*" wildcards and IsEnabled as an exact term. All filters are ANDed in a bool
            // must, and results are newest CreateTime first.
            int from = (query.Page - 1) * query.Size;
            var mustFilters = new List<Func<QueryContainerDescriptor<ProductPrice>, QueryContainer>>();
            //query中的传入的是部分条件包含就是要，如果是已有则是使用条件
            if (!string.IsNullOrEmpty(query.PartNo))
            {
                mustFilters.Add(mq => mq.Wildcard(m => m.Field(fd => fd.PartNo).Value("*" + query.PartNo + "*")));
            }
            if (!string.IsNullOrEmpty(query.MFG))
            {
                mustFilters.Add(mq => mq.Wildcard(m => m.Field(fd => fd.MFG).Value("*" + query.MFG + "*")));
            }
            if (query.IsEnabled != null)
            {
                mustFilters.Add(mq => mq.Term(m => m.Field(fd => fd.IsEnabled).Value(query.IsEnabled.ToBooleanHasNull())));
            }
            Func<SortDescriptor<ProductPrice>, IPromise<IList<ISort>>> sortDesc = (sd) =>
            {
                sd.Descending(d => d.CreateTime);
                return sd;
            };

            Nest.ISearchResponse<ProductPrice> response = await CommonHandler.client.SearchAsync<ProductPrice>(s => s.Index("productpriceindex").Query(q => q.Bool(b => b.Must(mustFilters))).From(from).Size(query.Size).Sort(sortDesc));
            // Total is the full hit count for the pager, not the length of this page.
            int count = response.Total.ToInt32();
            var list = response.Documents.ToList();
            return new PageResult<ProductPrice>()
            {
                RecordCount = count,
                ResultList = list,
                PageIndex = query.Page.ToInt32(),
                PageSize = query.Size.ToInt32()
            };
        }
        #endregion

        #region 国外OEM产品
        public PageResult<TProduct> GetOProductPageList(TProductQuery query)
        {
            // Filters OEM products: part number and manufacturer by trimmed substring, own site
            // exactly, and platform by one of three flags; an unrecognised platform adds no
            // platform filter. Creation time is limited to [StartTime, EndTime).
            var dbQuery = DbContext.Query<TProduct>();
            if (query.PartNo.IsNotEmpty())
            {
                dbQuery = dbQuery.Where(a => a.PartNo.Contains(query.PartNo.Trim()));
            }
            if (query.MFG.IsNotEmpty())
            {
                dbQuery = dbQuery.Where(a => a.MFG.Contains(query.MFG.Trim()));
            }
            if (query.OwnSite.IsNotEmpty())
            {
                dbQuery = dbQuery.Where(a => a.OwnSite == query.OwnSite);
            }
            if (query.Platform.IsNotEmpty())
            {
                switch (query.Platform)
                {
                    case "Octopart":
                        dbQuery = dbQuery.Where(a => a.InOctopart == true);
                        break;
                    case "Oemstrade":
                        dbQuery = dbQuery.Where(a => a.InOemstrade == true);
                        break;
                    case "Digipart":
                        dbQuery = dbQuery.Where(a => a.InDigipart == true);
                        break;
                }
            }
            return dbQuery.WhereIfNotNull(query.StartTime, t => t.CreateTime >= query.StartTime)
                     .WhereIfNotNull(query.EndTime, t => t.CreateTime < query.EndTime)
                     .ToPageList(query)
                     .MapTo<PageResult<TProduct>>();
        }

        public async Task<string> BatchImportTProduct()
        {
            // Imports OEM products from Sheet1 of the first uploaded Excel file, for the own site
            // and platform given in the form. Rows without ProductID are dropped. In each batch,
            // products already stored for that site get the platform flag set, and the rest are
            // inserted with the site and flag. Without a file nothing is imported and the same
            // success text is returned.
            TProductIDto dto = new TProductIDto();
            dto.OwnSite = HttpContextBase.Current.Request.Form["OwnSite"];
            dto.Platform = HttpContextBase.Current.Request.Form["Platform"];
            dto.Validate();

            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                using var fileStream = file.OpenReadStream();
                var importList = ExcelService.ParseExcelToList<TProduct>(fileStream, "Sheet1");
                //过滤掉ProductID==null
                importList = importList.Where(a => a.ProductID.HasValue).ToList();

                int totalCount = importList.Count();
                int pagesize = 500;
                // Batches hold 500 rows: 1203 rows give Ceiling(1203 / 500) = 3 batches of 500,
                // 500 and 203.
                int page = (int)Math.Ceiling(totalCount.ToDecimal() / pagesize);
                int i = 1;
                while (i <= page)
                {
                    var subList = importList.Skip((i - 1) * pagesize).Take(pagesize).ToList();

                    var productIDs = subList.Select(a => a.ProductID).ToList();
                    // Existing rows are matched by own site plus ProductID, so the same product
                    // stored under another site counts as new.
                    var existsProductIDs = DbContext.Query<TProduct>().Where(a => a.OwnSite == dto.OwnSite && productIDs.Contains(a.ProductID)).Select(a => a.ProductID).ToList();
                    if (existsProductIDs.Any())
                    {
                        switch (dto.Platform)
                        {
                            case "Octopart":
                                await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite && existsProductIDs.Contains(a.ProductID), a => new TProduct() { InOctopart = true });
                                break;
                            case "Oemstrade":
                                await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite && existsProductIDs.Contains(a.ProductID), a => new TProduct() { InOemstrade = true });
                                break;
                            case "Digipart":
                                await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite && existsProductIDs.Contains(a.ProductID), a => new TProduct() { InDigipart = true });
                                break;
                        }
                    }

                    // Rows whose ProductID is not yet stored for the site are stamped with the
                    // site and platform flag before InsertRange.
                    var successList1 = subList.Where(a => !existsProductIDs.Contains(a.ProductID)).ToList();
                    if (!successList1.IsListEmpty())
                    {
                        switch (dto.Platform)
                        {
                            case "Octopart":
                                successList1.ForEach(a =>
                                {
                                    a.OwnSite = dto.OwnSite;
                                    a.InOctopart = true;
                                });
                                break;
                            case "Oemstrade":
                                successList1.ForEach(a =>
                                {
                                    a.OwnSite = dto.OwnSite;
                                    a.InOemstrade = true;
                                });
                                break;
                            case "Digipart":
                                successList1.ForEach(a =>
                                {
                                    a.OwnSite = dto.OwnSite;
                                    a.InDigipart = true;
                                });
                                break;
                        }
                        DbContext.InsertRange(successList1);
                    }
                    i++;
                }
            }
            return "上传成功";
        }

        public async Task<string> BatchUpdateOwnSiteTProduct(TProductUpdateIDto dto)
        {
            // Sets one platform flag to IsSelected on every row of the given own site; an
            // unrecognised platform changes nothing but still reports success.
            dto.Validate();
            switch (dto.Platform)
            {
                case "Octopart":
                    await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite, a => new TProduct() { InOctopart = dto.IsSelected });
                    break;
                case "Oemstrade":
                    await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite, a => new TProduct() { InOemstrade = dto.IsSelected });
                    break;
                case "Digipart":
                    await DbContext.UpdateAsync<TProduct>(a => a.OwnSite == dto.OwnSite, a => new TProduct() { InDigipart = dto.IsSelected });
                    break;
            }
            return "更新成功";
        }

        public async Task<string> BatchDeleteTProductByID(int?[] ids)
        {
            // Deletes every OEM product whose ID is in ids with a single statement.
            await DbContext.DeleteAsync<TProduct>(a => (ids).Contains(a.ID));

            return "删除成功";
        }

        public async Task<string> BatchDeleteTProductByOwnSite(string ownSite)
        {
            await DbContext.DeleteAsync<TProduct>(a => a.OwnSite == ownSite);

            return "删除成功";
        }

        public string ExportTProduct(TProductIDto dto)
        {
            dto.Validate();

            // Builds only the export path and writes nothing. The form is
            // /platform/{Platform}/{OwnSite}_{Platform}_{MMdd}.csv, where MMdd is the current
            // month and day as four digits.
            return $"/platform/{dto.Platform}/{dto.OwnSite}_{dto.Platform}_{DateTime.Now.ToString("MMdd")}.csv";
        }

        /// <summary>
        /// 导出OProduct，c端优化后不需要使用此方法
        /// </summary>
        /// <returns></returns>
        public async Task<List<OProduct>> ExportProduct()
        {
            // Loads every OProduct row in one query.
            return await DbContext.Query<OProduct>().ToListAsync();
        }
        #endregion

        #region 国外缺货库存
        /// <summary>
        /// 获取国外缺货库存分页
        /// </summary>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        public async Task<PageResult<DailyNoStockProductPageListItemDto>> DailyNoStockProductPage(DailyNoStockProductPageQueryDto queryDto)
        {
            // Each filter applies only when its query value is set: creation time in [StartTime,
            // EndTime), manufacturer and part number by substring, exact product id, and state
            // compared as an integer. Results are newest first and paged by the query.
            var list = (await          DbContext.Query<ScheduledTaskSystem.Model.Entity.BELRIVEL_New.DailyNoStockProduct>()
.WhereIfNotNull(queryDto.StartTime, d => d.CreateTime >= queryDto.StartTime)
.WhereIfNotNull(queryDto.EndTime, d => d.CreateTime < queryDto.EndTime)
.WhereIfNotNull(queryDto.Manufacturer, d => d.Manufacturer.Contains(queryDto.Manufacturer))
.WhereIfNotNull(queryDto.PartNo, d => d.PartNo.Contains(queryDto.PartNo))
.WhereIfNotNull(queryDto.ProductId, d => d.ProductId == queryDto.ProductId)
.WhereIfNotNull(queryDto.State, d => (int)d.State == (int?)queryDto.State)
.OrderByDesc(d => d.CreateTime)
.ToPageListAsync(queryDto)).MapTo<PageResult<Valrelio.Entity.Dtos.OutputDtos.DailyNoStockProductPageListItemDto>>();
            return list;
        }

        /// <summary>
        /// 批量更新国外缺货库存状态
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> UpdateDailyNoStockProductState(UpdateDailyNoStockProductStateDto dto)
        {
            // Every record whose Id is in dto.Ids gets the new State and the current time in one
            // bulk update.
            var list = await DbContext.Query<ScheduledTaskSystem.Model.Entity.BELRIVEL_New.DailyNoStockProduct>().Where(d => dto.Ids.Contains(d.Id)).ToListAsync();
            if (list == null)
            {
                throw new Exception( "无货产品记录不存在");
            }

            await DbContext.UpdateAsync<ScheduledTaskSystem.Model.Entity.BELRIVEL_New.DailyNoStockProduct>(d => dto.Ids.Contains(d.Id), d => new ScheduledTaskSystem.Model.Entity.BELRIVEL_New.DailyNoStockProduct()
            {
                UpdateTime = DateTime.Now,
                State = dto.State
            });

            return "操作成功";
        }
        #endregion

        #region 区域产品ID上传（南非专区使用）

        /// <summary>
        /// 区域产品列表分页
        /// </summary>
        /// <param name="queryDto"></param>
        /// <returns></returns>
        public async Task<PageResult<RegionProduct>> RegionProductPage(RegionProductQueryDto queryDto)
        {
            // Product id matches exactly, and manufacturer and part number by substring, each only
            // when given.
            return (await DbContext.Query<RegionProduct>()
                    .WhereIfNotNull(queryDto.ProductID, p => p.ProductID == queryDto.ProductID)
                    .WhereIfNotNullOrEmpty(queryDto.MFG, p => p.MFG.Contains(queryDto.MFG))
                    .WhereIfNotNullOrEmpty(queryDto.PartNo, p => p.PartNo.Contains(queryDto.PartNo))
                                    .ToPageListAsync(queryDto)).MapTo<PageResult<RegionProduct>>();
        }

        /// <summary>
        /// 产品价格为空分页
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<DisplayStoreCustomPrice>> ProductNoPricePage(ProductNoPricePageDto dto)
        {
            var queryable = DbContext.Query<DisplayStoreCustomPrice>()
                .WhereIfNotNullOrEmpty(dto.PartNo, p => p.PartNo.Contains(dto.PartNo))
                .WhereIfNotNullOrEmpty(dto.MFG, p => p.MFG.Contains(dto.MFG));

            // The state filter applies only to a non-empty list, keeping rows whose State is in
            // it.
            if (dto.State != null && dto.State.Count > 0) queryable = queryable.Where(x => dto.State.Contains(x.State));

            return (await queryable.ToPageListAsync(dto)).MapTo<PageResult<DisplayStoreCustomPrice>>();
        }

        /// <summary>
        /// 批量删除区域产品
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public async Task<string> DeleteRegionProducts(List<int> productIds)
        {
            // ProductID is cast to int inside the expression to compare it with the List<int> of
            // ids.
            await DbContext.DeleteAsync<RegionProduct>(p => productIds.Contains((int)p.ProductID));

            return "删除成功";
        }

        /// <summary>
        /// 上传区域产品excel
        /// </summary>
        public async Task<string> UploadRegionProducts()
        {
            // Reads Sheet1 of the first uploaded file and inserts every parsed row as is.
            var file = HttpContextBase.Current.Request.Form.Files[0];

            await using (var fileStream = file.OpenReadStream())
            {
                var list = ExcelService.ParseExcelToList<RegionProduct>(fileStream, "Sheet1");
                await DbContext.InsertRangeAsync(list);
                return "上传成功";
            }
        }
        #endregion
    }
}
