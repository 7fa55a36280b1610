/*
 * Serves public category pages and the staff tools that edit category content. Public reads
 * combine cached parent and child category lists kept under RedisHelper keys such as MainCategorys
 * and ChildCategorys. GetParentCategory first checks for a legacy-name redirect, then calls remote
 * info endpoints through EBClient, and finally joins local tables for the description, popular
 * products, FAQs, related categories and articles. The admin methods write local rows for popular
 * products, related categories, FAQs, the Define text, overview, video URL and article links,
 * keyed by parent category IDs. GetCategoryById creates the local Category row from the cache the
 * first time it is needed, so the Define, overview and video methods find a row for any cached
 * parent.
 */
using KellermanSoftware.CompareNetObjects;
using TALVARIO.Util;
using TALVARIO.AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using Valrelio.Entity.Models;
using TALVARIO.DB;

namespace Valrelio.Domain
{
    /// <summary>
    /// Database access goes through pubContext for the CategoryRelation lookups and through
    /// DbContext for every other table; the acting user's name for CreateBy and UpdateBy comes from
    /// _CurrentUser.
    /// </summary>
    public class CategoryService : AppServiceBase, ICategoryService, IAppService, IDisposable
    {


        /// <summary>
        /// Used only by UploadCategoryFile to store uploaded overview files.
        /// </summary>
        public CommonService _commonService { get; set; }
        /// <summary>
        /// Used by GetParentCategory to fetch popular product data and to pass it through
        /// HandleData.
        /// </summary>
        public ProductService productService { get; set; }

        public ArticleService articleService { get; set; }

        #region 首页展示

        /// <summary>
        /// 获取类别（一级类别带带二级类别，count表示一级类别个数，0表示获取全部）
        /// </summary>
        /// <returns></returns>
        public List<PCategoryOutputDto> GetCategoryList(int count = 0)
        {
            // With count > 0, parents come from MainFeaturedCategorys trimmed to the first count
            // entries, and children come from FeaturedChildCategorys; otherwise the full
            // MainCategorys and ChildCategorys lists are used. For example, count 5 returns at
            // most five featured parents, each with only featured children.
            var Categorys = count > 0 ? RedisHelper.Get<List<Valrelio.Entity.PCategoryOutputDto>>("MainFeaturedCategorys").Take(count).ToList() : RedisHelper.Get<List<Valrelio.Entity.PCategoryOutputDto>>("MainCategorys");

            var ChildCategorys = count > 0 ? RedisHelper.Get<List<CategoryOutputDto>>("FeaturedChildCategorys") : RedisHelper.Get<List<CategoryOutputDto>>("ChildCategorys");

            // Each parent gets its search link and the children whose ParentID equals its
            // CategoryID; a parent with no match ends up with an empty ChildList.
            foreach (var category in Categorys)
            {
                category.LinkUrl = UrlHandler.GetUrl(category, LinkLocation.SearchCategory);
                category.ChildList = ChildCategorys.Where(a => a.ParentID == category.CategoryID).ToList();
                if (category.ChildList.Any())
                {
                    foreach (var item in category.ChildList)
                    {
                        // The parent names are set on each child before its LinkUrl is built, so
                        // GetUrl sees them already filled in.
                        item.ParentName = category.CategoryName;
                        item.ParentCustomName = category.CustomName;
                        item.LinkUrl = UrlHandler.GetUrl(item, LinkLocation.SearchCategory);
                    }
                }
            }

            return Categorys;
        }

        /// <summary>
        /// 获取一级类别对象（旧路由）
        /// </summary>
        /// <param name="query">一级类别查询Request</param>
        public ParentCategoryViewModel GetParentCategory_Old(OldParentCategoryQuery query)
        {
            // A CategoryID that converts to Guid.Empty is rejected with 400 before any query runs.
            if (query.CategoryID.ToGuid() == Guid.Empty)
            {
                throw new HttpException(400, "无效请求");
            }

            // Old IDs are mapped to the current category through CategoryRelation.OldID; an
            // unknown ID gives 404.
            var data = pubContext.Query<CategoryRelation>().FirstOrDefault(a => a.OldID == query.CategoryID);
            if (data == null)
            {
                throw new HttpException(404, "找不到数据");
            }

            var result = new ParentCategoryViewModel();
            var pramDict = new Dictionary<string, Object>();
            // Only a positive MFGID is carried over. For example, MFGID 12 with StandName
            // "Capacitors" gives /category/capacitors?mfgid=12, while MFGID 0 gives
            // /category/capacitors.
            if (query.MFGID.ToInt32() > 0)
            {
                pramDict.Add("mfgid", query.MFGID);
            }

            string pramStr = "";
            // Builds the query string from the dictionary, using ? before the first pair and &
            // before later ones; an empty dictionary leaves pramStr empty.
            pramDict.ForEach(a =>
            {
                pramStr += (pramStr == "" ? "?" : "&") + a.Key + "=" + a.Value.ToStringHasNull();
            });

            result.RedirectUrl = $"/category/{data.StandName.ToLower()}{pramStr}";
            return result;
        }

        /// <summary>
        /// 获取一级类别对象（旧路由）
        /// </summary>
        /// <param name="query">一级类别查询Request</param>
        public ParentCategoryViewModel GetParentCategory_Old2(ParentCategoryQuery query)
        {
            // Only top-level relations (ParentID null) are searched, matched exactly on the
            // requested CustomName.
            var data = pubContext.Query<CategoryRelation>().FirstOrDefault(a => a.CustomName == query.CustomName && a.ParentID == null);
            // Null means no redirect: either no relation matches, or the stand name already equals
            // the custom name ignoring case. For example, CustomName "Relays-Old" with StandName
            // "Relays" produces a redirect to /category/relays.
            if (data == null || data.StandName.ToLower() == data.CustomName.ToLower())
            {
                return null;
            }

            var result = new ParentCategoryViewModel();
            var pramDict = new Dictionary<string, Object>();
            if (query.MFGID.ToInt32() > 0)
            {
                pramDict.Add("mfgid", query.MFGID);
            }

            string pramStr = "";
            pramDict.ForEach(a =>
            {
                pramStr += (pramStr == "" ? "?" : "&") + a.Key + "=" + a.Value.ToStringHasNull();
            });

            result.RedirectUrl = $"/category/{data.StandName.ToLower()}{pramStr}";
            return result;
        }

        /// <summary>
        /// 获取一级类别对象
        /// </summary>
        /// <param name="query">一级类别查询Request</param>
        public async Task<ParentCategoryViewModel> GetParentCategory(ParentCategoryQuery query)
        {
            // Collects the popular products that are later passed to productService.HandleData.
            var handleDataProductList = new List<ProductEx>();

            // An empty or null CustomName is answered with 404 rather than 400.
            if (string.IsNullOrEmpty(query.CustomName))
            {
                throw new HttpException(404, "无效请求");
            }

            // A legacy custom name takes precedence. If a relation row maps it to a different
            // stand name, only the redirect is returned, and no cache lookup or remote call is
            // made.
            var result = GetParentCategory_Old2(query);
            if (result != null)
            {
                return result;
            }


            var Categorys = RedisHelper.Get<List<Valrelio.Entity.PCategoryOutputDto>>("MainCategorys");
            // The match on CustomName is exact and case-sensitive. An unknown name sends the
            // caller back to the category index instead of failing.
            var category = Categorys.FirstOrDefault(a => a.CustomName == query.CustomName);
            if (category == null)
            {
                result = new ParentCategoryViewModel();
                result.RedirectUrl = "/category";
                return result;
            }

            // With a manufacturer filter, the page is built only from per-manufacturer child
            // counts. Without one, the detail branch also loads manufacturers, popular products,
            // FAQs and related categories.
            if (query.MFGID.ToInt32() > 0)
            {


                // The remote service receives the cached CategoryID converted with ToInt32,
                // together with the manufacturer ID.
                var categoryList = await EBClient.PostAsync<Info_CategoryParameter, Info_CategoryRespModel>("info/getcategorybyparentid", new Info_CategoryParameter()
                {
                    ParentID = category.CategoryID.ToInt32(),
                    MFGID = query.MFGID
                });

                if (categoryList == null)
                {
                    throw new HttpException(404, "找不到数据");
                }

                result = new ParentCategoryViewModel();

                bool redirect = false;

                // When the manufacturer has goods in exactly one child category, the page is
                // skipped and the caller is redirected to that child. For example, a single child
                // with MFGID 7 redirects to that child's link plus ?mfgids=7.
                if (categoryList.Info_CategoryResps.Count == 1)
                {
                    redirect = true;
                }

                var parentCategory = new PCategoryOutputDto();
                parentCategory.CategoryName = categoryList.ParentCategory;
                parentCategory.CustomName = categoryList.ParentCategory.ToStandName();
                parentCategory.LinkUrl = UrlHandler.GetUrl(parentCategory, LinkLocation.SearchCategory);
                parentCategory.GoodsCount = categoryList.TotalCount.ToInt32();
                parentCategory.ChildList = new List<CategoryOutputDto>();
                result.Category = parentCategory;

                var pramDict = new Dictionary<string, Object>();
                // This check repeats the outer condition, so in this branch pramStr always carries
                // the manufacturer. The key here is mfgids, while the legacy redirects use mfgid.
                if (query.MFGID.ToInt32() > 0)
                {
                    pramDict.Add("mfgids", query.MFGID);
                }

                string pramStr = "";
                pramDict.ForEach(a =>
                {
                    pramStr += (pramStr == "" ? "?" : "&") + a.Key + "=" + a.Value.ToStringHasNull();
                });

                foreach (var item in categoryList.Info_CategoryResps)
                {
                    var child = new CategoryOutputDto();
                    child.CategoryName = item.Category;
                    child.CustomName = item.Category.ToStandName();
                    child.GoodsCount = item.Number.ToInt32();
                    child.ParentName = parentCategory.CategoryName;
                    child.ParentCustomName = parentCategory.CustomName;
                    // The filter query string is appended after GetUrl, so child links keep the
                    // manufacturer filter.
                    child.LinkUrl = UrlHandler.GetUrl(child, LinkLocation.SearchCategory) + pramStr;

                    // In redirect mode, the single child returns at once. It is not added to
                    // ChildList, and ArticleList is left unset.
                    if (redirect)
                    {
                        {
                            result.RedirectUrl = child.LinkUrl;
                            return result;
                        }
                    }

                    parentCategory.ChildList.Add(child);



                }

            }
            else
            {

                // Asks for page 1 with limit 1, using the stand form of the cached CategoryName.
                // The reply supplies the parent, its children and the manufacturer counts used
                // below.
                var detail = await EBClient.PostAsync<Info_Parameter, Info_CategoryDetail>("info/categorydetail", new Info_Parameter()
                {
                    Page = 1,
                    Limit = 1,
                    StandCategory = category.CategoryName.ToStandName()
                });

                if (detail == null)
                {
                    throw new HttpException(404, "找不到数据");
                }
                // From here on, the remote parent's CategoryID keys the local popular product, FAQ
                // and related category tables. ArticleList still uses the cached CategoryID.
                var mainCategory = detail.Info_ParentCategory;

                result = new ParentCategoryViewModel();

                bool redirect = false;//是否是重定向

                // Same single-child shortcut as the manufacturer branch: exactly one child turns
                // the whole response into a redirect.
                if (detail.Categories.Count == 1)
                {
                    redirect = true;
                }

                var parentCategory = new PCategoryOutputDto();
                parentCategory.CategoryName = mainCategory.CategoryName;
                parentCategory.CustomName = mainCategory.CategoryName.ToStandName();
                parentCategory.LinkUrl = UrlHandler.GetUrl(parentCategory, LinkLocation.SearchCategory);
                parentCategory.GoodsCount = mainCategory.Number.ToInt32();
                parentCategory.ChildList = new List<CategoryOutputDto>();

                // The local row is matched on CategoryName, not on ID, so it is found only when
                // the remote and local names are identical.
                var category1 = DbContext.Query<Valrelio.Entity.Models.Category>().FirstOrDefault(a => a.CategoryName == mainCategory.CategoryName);

                // A missing local row, or an empty or null Define, falls back to the remote
                // description, so staff text only wins when something was entered.
                parentCategory.Description = !string.IsNullOrEmpty(category1?.Define) ? category1.Define : mainCategory.Description;

                result.Category = parentCategory;


                // This branch runs only when MFGID is not positive, so the dictionary stays empty
                // and pramStr is "", leaving the child links without a query string.
                var pramDict = new Dictionary<string, Object>();
                if (query.MFGID.ToInt32() > 0)
                {
                    pramDict.Add("mfgids", query.MFGID);
                }

                string pramStr = "";
                pramDict.ForEach(a =>
                {
                    pramStr += (pramStr == "" ? "?" : "&") + a.Key + "=" + a.Value.ToStringHasNull();
                });

                foreach (var item in detail.Categories)
                {
                    var child = new CategoryOutputDto();
                    child.CategoryName = item.CategoryName;
                    child.CustomName = item.CategoryName.ToStandName();
                    child.GoodsCount = item.Number.ToInt32();
                    child.ParentName = parentCategory.CategoryName;
                    child.ParentCustomName = parentCategory.CustomName;
                    child.LinkUrl = UrlHandler.GetUrl(child, LinkLocation.SearchCategory) + pramStr;

                    if (redirect)
                    {
                        result.RedirectUrl = child.LinkUrl;
                        return result;
                    }

                    parentCategory.ChildList.Add(child);
                }

                //制造商
                var mfgList = detail.Mfgs;
                var mfgMFGList = new List<ManufacturerOutputDto>();
                // Each remote manufacturer becomes a DTO whose CustomName is its GetStand form
                // passed through GetTrim, with the remote count as GoodsCount.
                foreach (var item in mfgList)
                {
                    var mfg = new ManufacturerOutputDto();
                    mfg.MfgName = item.MFG;
                    mfg.CustomName = Standardization.GetTrim(Standardization.GetStand(item.MFG));
                    mfg.GoodsCount = item.Number.ToInt32();
                    mfgMFGList.Add(mfg);
                }
                // Keeps the ten manufacturers with the most goods. For example, 14 manufacturers
                // leave 10. OrderByDescending is stable, so ties keep their remote order.
                var mfgTopList = mfgMFGList.OrderByDescending(a => a.GoodsCount).Take(10).ToList();

                // Cached brand records under AllBrands provide the brand data for the top ten.
                var bList = RedisHelper.Get<List<ManufacturerDto>>("AllBrands");

                var mfgNameList = mfgTopList.Select(a => a.MfgName).ToList();

                // Only cached brands whose MfgName appears among the top ten are passed to MapTo,
                // with mfgTopList as the target.
                bList.Where(a => mfgNameList.Contains(a.MfgName))
              .ToList().MapTo(mfgTopList);

                result.MfgList = mfgTopList;

                // At most 30 popular rows for the remote parent ID are used, with no explicit
                // ordering.
                var query1 = DbContext.Query<CategoryPopularProduct>()
                            .Where(a => a.CategoryID == mainCategory.CategoryID)
                            .Take(30);

                var querySql = query1.ToList();

                // Each stored row becomes a ProductRequest identified by product ID, part number
                // and manufacturer, and productService.RequestProducts resolves them into product
                // data.
                var pquery = querySql.Select(p => new ProductRequest()
                {
                    PID = p.ProductID,
                    MFGPartNo = p.PartNo,
                    MFG = p.MFG
                }).ToList();

                var listData = await this.productService.RequestProducts(pquery);
                result.PopularProductList = listData;

                // HandleData runs only when RequestProducts returned at least one product.
                if (!result.PopularProductList.IsListEmpty())
                {
                    handleDataProductList.AddRange(result.PopularProductList);
                    this.productService.HandleData(handleDataProductList, true, true, true);
                }

                //FAQ问答列表
                result.CategoryFAQList = DbContext.Query<CategoryFAQ>()
                .Where(a => a.CategoryID == mainCategory.CategoryID)
                .OrderBy(o => o.SortNo)
                .ToList();

                //获取关联类别
                var relateCategoryResult = await GetCategoryRelated(mainCategory.CategoryID);
                // Related categories are read through GetCategoryRelated with the remote parent
                // ID. An empty result leaves RelateCategoryList as that method's empty view model
                // leaves it.
                result.RelateCategoryList = relateCategoryResult.RelateCategoryList;
            }

            // Articles are attached in both branches unless a single-child redirect returned
            // first, and they are keyed by the cached CategoryID.
            result.ArticleList = GetCategoryArticleList(category.CategoryID.ToInt32());


            return result;
        }

        #endregion



        #region 类别管理

        /// <summary>
        /// 获取一级类别数据
        /// </summary>
        /// <param name="categoryName"></param>
        public List<PCategoryOutputDto> GetMainCategorys(string categoryName)
        {
            //from redis
            var Categorys = RedisHelper.Get<List<PCategoryOutputDto>>("MainCategorys");
            // The name filter is an ordinal, case-sensitive substring match on CategoryName.
            if (categoryName.IsNotEmpty())
            {
                Categorys = Categorys.Where(a => a.CategoryName.Contains(categoryName)).ToList();
            }

            // Loads every local Category row and keeps only those whose Define is non-empty, to
            // use as description overrides.
            var categories = this.DbContext.Query<Valrelio.Entity.Models.Category>().ToList();
            if (categories != null && categories.Count > 0)
            {
                categories = categories.Where(w => !string.IsNullOrEmpty(w.Define)).ToList();
            }

            // A cached parent whose CategoryID matches a kept row takes its Define as Description;
            // the others keep their cached Description.
            Categorys.ForEach(x =>
           {
               var c = categories.FirstOrDefault(f => f.ID == x.CategoryID.Value);
               if (c != null)
               {
                   x.Description = c.Define ?? "";
               }
           });

            return Categorys;
        }

        /// <summary>
        /// 获取二级类别
        /// </summary>
        /// <param name="categoryID"></param>
        /// <returns></returns>
        public List<CategoryOutputDto> GetChildCategorys(int categoryID)
        {
            // Filters the full ChildCategorys cache by ParentID; an unknown ID yields an empty
            // list.
            var ChildCategorys = RedisHelper.Get<List<CategoryOutputDto>>("ChildCategorys").Where(a => a.ParentID == categoryID).ToList();
            return ChildCategorys;
        }

        /// <summary>
        /// 判断一级类别是否存在
        /// </summary>
        /// <param name="categoryID"></param>
        /// <returns></returns>
        private bool CheckCategory(int categoryID)
        {
            // True only when the cached parent list has an entry with this ID and that ID is
            // positive. An empty cache makes GetAllCategory throw instead of returning false.
            var c = this.GetAllCategory().FirstOrDefault(f => f.CategoryID == categoryID);
            return c != null && c.CategoryID > 0;
        }

        /// <summary>
        /// 获取一级类别数据
        /// </summary>
        /// <returns></returns>
        private List<CategoryModel> GetAllCategory()
        {
            // Reads the same MainCategorys key as the DTO readers, here as CategoryModel, and
            // refuses to continue when it is missing or empty.
            var categorys = RedisHelper.Get<List<CategoryModel>>("MainCategorys");
            if (categorys == null || categorys.Count == 0)
            {
                throw new Exception("一级分类数据为空");
            }
            return categorys;
        }

        #endregion

        #region 热门商品模块

        /// <summary>
        /// 更新(保存)热门商品
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AddOrUpdatePopularProduct(AddOrUpdatePopularProductDto dto)
        {
            // Fields are checked in order (category, product ID, manufacturer, part number), so
            // only the first missing one is reported.
            if (dto.CategoryID <= 0)
                throw new Exception("CategoryID不能为空");

            if (dto.ProductID == null)
                throw new Exception("ProductID不能为空");

            if (string.IsNullOrWhiteSpace(dto.MFG))
                throw new Exception("MFG不能为空");

            if (string.IsNullOrWhiteSpace(dto.PartNo))
                throw new Exception("PartNo不能为空");

            this.CheckCategory(dto.CategoryID);

            // A null ID means insert; otherwise ID selects the existing row to edit.
            if (dto.ID == null)//add
            {
                // The duplicate check uses category, part number and manufacturer; ProductID plays
                // no part in it.
                var data = await this.DbContext.Query<CategoryPopularProduct>()
                .FirstOrDefaultAsync(w => w.CategoryID == dto.CategoryID && w.PartNo == dto.PartNo && w.MFG == dto.MFG);

                if (data != null)
                    throw new Exception("热门产品已存在");

                // On insert, a null Description or DistributorUrl is stored as an empty string.
                var model = new CategoryPopularProduct()
                {
                    CategoryID = dto.CategoryID,
                    ProductID = dto.ProductID.Value,
                    MFG = dto.MFG,
                    PartNo = dto.PartNo,
                    Description = dto.Description ?? "",
                    DistributorUrl = dto.DistributorUrl ?? "",
                    CreateBy = _CurrentUser.UserName
                };

                await this.DbContext.InsertAsync(model);
                return "添加成功";
            } 
            else//edit
            {
                // Editing an ID that has no row throws before anything is changed.
                var data = await this.DbContext.Query<CategoryPopularProduct>()
               .FirstOrDefaultAsync(w => w.ID == dto.ID.Value) ??
               throw new Exception("数据不存在");

                // The edit keeps CategoryID as stored, runs no duplicate check, and writes
                // Description and DistributorUrl exactly as given, including null.
                data.ProductID = dto.ProductID.Value;
                data.MFG = dto.MFG;
                data.PartNo = dto.PartNo;
                data.Description = dto.Description;
                data.DistributorUrl = dto.DistributorUrl;
                data.UpdateBy = _CurrentUser.UserName;
                data.UpdateAt = DateTime.Now;
                await this.DbContext.UpdateAsync(data);

                return "保存成功";
            }            
        }

        /// <summary>
        /// 批量导入热门商品(excel)
        /// </summary>
        public async Task<string> ImportPopularProduct()
        {
            // Only the first uploaded form file is read; a request with no file is refused before
            // parsing.
            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault() ?? throw new Exception("请选择文件导入");

            try
            {
                // Each sheet row is parsed into a PopularProductExcelModel from the uploaded
                // stream.
                var excelList = ExcelService.ParseExcelToList<PopularProductExcelModel>(file.OpenReadStream());

                var categorys = this.GetAllCategory();

                // All popular rows are loaded once, so each sheet row is matched in memory rather
                // than by a query.
                var popularProducts = this.DbContext.Query<CategoryPopularProduct>().ToList();

                var insdateEntities = new List<CategoryPopularProduct>();
                var updateEntities = new List<CategoryPopularProduct>();
                excelList.ForEach(x =>
                {
                    // The category is matched by comparing NoSymbolLower forms of the names. A row
                    // whose category is not in the cache is skipped without any message.
                    var category = categorys.FirstOrDefault(f => f.CategoryName.NoSymbolLower() == x.CategoryName.NoSymbolLower());
                    if (category == null)
                        return;

                    // An existing row is matched by ProductID alone, across all categories. On a
                    // match, the row is updated in place and keeps its stored CategoryID, even if
                    // the sheet names another category.
                    var popularProduct = popularProducts.FirstOrDefault(f => f.ProductID == x.ProductID);
                    if (popularProduct == null)
                    {
                        var entity = new CategoryPopularProduct()
                        {
                            CategoryID = category.CategoryID,
                            ProductID = x.ProductID,
                            MFG = x.MFG,
                            PartNo = x.PartNo,
                            Description = x.Description,
                            DistributorUrl = x.DistributorUrl,
                            CreateBy = _CurrentUser.UserName
                        };
                        insdateEntities.Add(entity);
                    }
                    else
                    {
                        popularProduct.MFG = x.MFG;
                        popularProduct.PartNo = x.PartNo;
                        popularProduct.Description = x.Description;
                        popularProduct.DistributorUrl = x.DistributorUrl;
                        popularProduct.UpdateAt = DateTime.Now;
                        popularProduct.UpdateBy = _CurrentUser.UserName;

                        updateEntities.Add(popularProduct);
                    }
                });

                // New rows are written in one batch, and updated rows are written one at a time
                // afterwards.
                if (insdateEntities.Count > 0)
                    await this.DbContext.InsertRangeAsync(insdateEntities);

                if(updateEntities.Count > 0)
                {
                    foreach (var f in updateEntities)
                    {
                        await this.DbContext.UpdateAsync(f);
                    }
                }
                                
                return "导入成功";
            }
            catch (Exception)
            {
                // Any failure, from parsing through the writes, surfaces as the same generic
                // message, and the original exception is not attached.
                throw new Exception("数据导入错误");
            }
        }

        /// <summary>
        /// 删除热门商品(根据类别)
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<string> DelPopularProduct(int?[] ids)
        {
            // A null or empty array is refused. The delete removes every row whose ID is listed,
            // and listed IDs with no row have no effect.
            if (ids == null || !ids.Any())
                throw new Exception("请选择热门商品");

            var idList = ids.ToList();

            await this.DbContext.DeleteAsync<CategoryPopularProduct>(o => idList.Contains(o.ID));
            return "删除成功";
        }

        /// <summary>
        /// 热门商品列表(根据类别)
        /// </summary>
        ///<param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<PopularProductViewModel>> GetPopularProductByPage(QueryPopularProductDto dto)
        {
            // A non-positive page index or page size falls back to 1 and 50.
            var result = new PageResult<PopularProductViewModel>()
            {
                PageIndex = dto.PageIndex > 0 ? dto.PageIndex : 1,
                PageSize = dto.PageSize > 0 ? dto.PageSize : 50,
            };

            // Rows are limited to one category and projected to the view model; the optional
            // filters below apply to the projected fields.
            var data = this.DbContext.Query<CategoryPopularProduct>().Where(w => w.CategoryID == dto.CategoryID)
                    .Select<PopularProductViewModel>(r => new PopularProductViewModel
                    {
                        ID = r.ID,
                        CategoryID = r.CategoryID,
                        ProductID = r.ProductID,
                        MFG = r.MFG,
                        PartNo = r.PartNo,
                        Description = r.Description,
                        DistributorUrl = r.DistributorUrl
                    });

            // Each optional filter compares NoSymbolLower forms, so "ABC-12" and "abc12" would be
            // treated alike if NoSymbolLower drops symbols and lowers case.
            if (!string.IsNullOrWhiteSpace(dto.MFG))
            {
                data = data.Where(w => w.MFG.NoSymbolLower() == dto.MFG.NoSymbolLower());
            }

            if (!string.IsNullOrWhiteSpace(dto.PartNo))
            {
                data = data.Where(w => w.PartNo.NoSymbolLower() == dto.PartNo.NoSymbolLower());
            }

            if (!string.IsNullOrWhiteSpace(dto.DistributorUrl))
            {
                data = data.Where(w => w.DistributorUrl.NoSymbolLower() == dto.DistributorUrl.NoSymbolLower());
            }

            // RecordCount is taken after all filters and before paging, so it counts every
            // matching row.
            result.RecordCount = data.Count();

            // For example, PageIndex 3 with PageSize 50 skips 100 rows and takes up to 50.
            result.ResultList = await data.Skip((result.PageIndex - 1) * result.PageSize)
                .Take(result.PageSize)
                .ToListAsync();

            // LimitCount is the number of rows actually on this page, which can be below PageSize
            // on the last page.
            result.LimitCount = result.ResultList.Count;

            return result;
        }

        /// <summary>
        /// 获取热门产品
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public async Task<PopularProductViewModel> GetPopularProduct(int Id)
        {
            // IDs of zero or below are refused, and an ID with no row throws.
            if (Id <= 0)
                throw new Exception("Id参数不正确");

            var data = await this.DbContext.Query<CategoryPopularProduct>().FirstOrDefaultAsync(w => w.ID == Id);
            if (data == null)
                throw new Exception("数据不存在");

            // The returned ID is the requested one; the other fields are copied from the stored
            // row.
            return new PopularProductViewModel
            {
                ID = Id,
                CategoryID = data.CategoryID,
                ProductID = data.ProductID,
                MFG = data.MFG,
                PartNo = data.PartNo,
                Description = data.Description,
                DistributorUrl = data.DistributorUrl
            };
        }

        #endregion

        #region 关联类别模块

        /// <summary>
        /// 新增/更新关联类别
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AddOrUpdateCategoryRelated(AddOrUpdateCategoryRelatedDto dto)
        {
            // Both the category ID and the related name must be present, and the category must
            // exist in the cached parent list.
            if (dto.CategoryID <= 0)
                throw new Exception("一级分类ID不正确");

            if (string.IsNullOrWhiteSpace(dto.Related))
                throw new Exception("类别不能为空");

            if (!this.CheckCategory(dto.CategoryID))
                throw new Exception("不存在该一级分类");

            // The transaction covers the insert, or on edit the update of the related row.
            var trans = this.DbContext.BeginTransaction();
            try
            {
                if (dto.ID == null)//add
                {
                    // Refuses to add a Related name that already exists for the same category; the
                    // comparison is exact.
                    var list = this.DbContext.Query<CategoryRelated>().Where(w => w.CategoryID == dto.CategoryID && w.Related == dto.Related).ToList();
                    if (list != null)
                    {
                        if (list.Select(s => s.Related).Contains(dto.Related))
                            throw new Exception("已存在该类别");
                    }

                    var data = new CategoryRelated()
                    {
                        CategoryID = dto.CategoryID,
                        Related = dto.Related,
                        CreateBy = _CurrentUser.UserName
                    };
                    // The insert is synchronous and runs inside the open transaction, which is
                    // committed right after.
                    this.DbContext.Insert(data);

                    trans.Commit();
                    return "添加成功";
                }
                else//edit
                {
                    var data = await this.DbContext.Query<CategoryRelated>()
                    .FirstOrDefaultAsync(w => w.ID == dto.ID.Value) ??
                    throw new Exception("该类别不存在");

                    data.Related = dto.Related;
                    data.UpdateBy = _CurrentUser.UserName;
                    data.UpdateAt = DateTime.Now;
                    await this.DbContext.UpdateAsync<CategoryRelated>(data);

                    // On edit, the category's RelatedImgUrl is also set from ImgUrl through
                    // UpdateCategoryRelated.
                    this.UpdateCategoryRelated(dto.CategoryID, dto.ImgUrl);

                    trans.Commit();
                    return "更新成功";
                }
                
            }
            catch (Exception)
            {
                // Any failure rolls back and rethrows the original exception; finally disposes the
                // transaction on both paths.
                trans.Rollback();
                throw;
            }
            finally
            {
                trans.Dispose();
            }

        }

        /// <summary>
        /// 修改类别关联类别表的缩略图
        /// </summary>
        /// <param name="categoryID"></param>
        /// <param name="imgUrl"></param>
        private async void UpdateCategoryRelated(int categoryID,string imgUrl)
        {
            // GetCategoryById returns the local row, creating it from the cache if needed, or
            // throws when the ID is not a cached parent.
            var data = await this.GetCategoryById(categoryID);
            if(data != null)
            {
                // Writes only when the URL differs from the stored one, and a null imgUrl is
                // stored as an empty string.
                if(data.RelatedImgUrl != imgUrl)
                {
                    data.RelatedImgUrl = imgUrl ?? "";
                    data.UpdateBy = _CurrentUser.UserName;
                    data.UpdateAt = DateTime.Now;
                    this.DbContext.Update<Valrelio.Entity.Models.Category>(data);
                }                
            }
        }
        
        /// <summary>
        /// 删除关联类别
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<string> DelCategoryRelated(int?[] ids)
        {
            // An empty array is refused; every row whose ID is listed is deleted.
            if (ids.Length == 0)
                throw new Exception("请选择类别");

            await this.DbContext.DeleteAsync<CategoryRelated>(o => ids.Contains(o.ID));
            return "删除成功";
        }

        /// <summary>
        /// 获取关联类别(根据类别)
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public async Task<CategoryRelatedViewModel> GetCategoryRelated(int? categoryId)
        {
            if (categoryId <= 0)
                throw new Exception("categoryId不正确");

            // Starts as an empty view model, and that is what callers get when the category has no
            // related rows.
            var viewModel = new CategoryRelatedViewModel();

            var res = this.DbContext.Query<CategoryRelated>().Where(w => w.CategoryID == categoryId.Value).ToList();
            if (res.Count == 0)
                return viewModel;

            // Every local Category row is loaded so the join and the name lookup below run in
            // memory.
            var categoryData = await this.DbContext.Query<Valrelio.Entity.Models.Category>().ToListAsync();

            // Pairs each related row with the local Category of the same ID. Every row in res
            // shares one CategoryID, so either all rows survive or, with no local Category row,
            // none do. CustomName is the NoSymbolLower form of the Related text.
            var cs = from r in res
                     from c in categoryData
                     where r.CategoryID == c.ID
                     select new CategoryRelatedModel
                     {
                         ID = r.ID,
                         CategoryID = r.CategoryID,
                         CategoryName = r.Related,
                         CustomName = r.Related.NoSymbolLower()
                     };
            viewModel.RelateCategoryList = cs.ToList();
            // The category ID and name are filled in only when a local row exists.
            var category = categoryData.FirstOrDefault(w => w.ID == categoryId);
            if (category != null)
            {
                viewModel.CategoryID = category.ID;
                viewModel.CategoryName = category.CategoryName;
            }

            return viewModel;
        }

        #endregion

        #region FAQ问答模块

        /// <summary>
        /// 新增/修改FAQ问答
        /// </summary>
        /// <returns></returns>
        public async Task<string> AddOrUpdateCategoryFAQ(AddOrUpdateCategoryFAQDto dto)
        {
            // Requires a positive category ID, a non-blank question and a non-blank answer, and
            // the category must be a cached parent.
            if (dto.CategoryID <= 0)
                throw new Exception("一级分类ID错误");

            if (string.IsNullOrWhiteSpace(dto.Question) || string.IsNullOrWhiteSpace(dto.Answer))
                throw new Exception("问题和回答不能为空");

            if (!this.CheckCategory(dto.CategoryID))
                throw new Exception("不存在该一级分类");

            // A null ID inserts a new FAQ; otherwise the row with that ID is updated.
            if (dto.ID == null)//add
            {
                var result = new CategoryFAQ
                {
                    CategoryID = dto.CategoryID,
                    Question = dto.Question,
                    Answer = dto.Answer,
                    SortNo = dto.SortNo.Value,
                    CreateBy = _CurrentUser.UserName
                };

                await this.DbContext.InsertAsync<CategoryFAQ>(result);                
                return "添加成功";
            }
            else
            {
                // Editing an ID with no row throws before any field is changed; CategoryID itself
                // is never changed by an edit.
                var data = await this.DbContext.Query<CategoryFAQ>().FirstOrDefaultAsync(f => f.ID == dto.ID) ??
                    throw new Exception("数据为空");

                data.SortNo = dto.SortNo.Value;
                data.Question = dto.Question;
                data.Answer = dto.Answer;
                data.UpdateBy = _CurrentUser.UserName;
                data.UpdateAt= DateTime.Now;
                await this.DbContext.UpdateAsync<CategoryFAQ>(data);                
                return "更新成功";
            }            
        }

        /// <summary>
        /// 删除FAQ问答
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<string> DelCategoryFAQ(int?[] ids)
        {
            // An empty array is refused; every FAQ whose ID is listed is deleted.
            if (ids.Length == 0)
            {
                throw new Exception("请选择问答");
            }

            await this.DbContext.DeleteAsync<CategoryFAQ>(o => ids.Contains(o.ID));
            return "删除成功";
        }

        /// <summary>
        /// FAQ问答列表
        /// </summary>
        /// <returns></returns>
        public async Task<FAQViewModel> GetCategoryFAQ(int? categoryID)
        {
            // A null or non-positive category ID is refused.
            if (categoryID == null || categoryID.Value <= 0)
                throw new Exception("categoryID错误");

            var viewData = new FAQViewModel();

            // FAQs come back in ascending SortNo order, the same order GetParentCategory uses for
            // the public page.
            var list = await this.DbContext.Query<CategoryFAQ>().Where(w => w.CategoryID == categoryID.Value)
                .OrderBy(o=>o.SortNo)
                .Select<FAQModel>(f => new FAQModel()
                {
                    ID = f.ID,
                    CategoryID = f.CategoryID,
                    SortNo = f.SortNo,
                    Question = f.Question,
                    Answer = f.Answer,
                })
                .ToListAsync();

            viewData.FAQList = list;

            return viewData;
        }

        #endregion

        #region 定义(最上面的蓝色文字)

        /// <summary>
        /// 新增/修改定义
        /// </summary>
        /// <returns></returns>
        public async Task<string> AddOrUpdateCategoryDefine(AddOrUpdateCategoryDefineDto dto)
        {
            // The category is fetched through GetCategoryById, which inserts the local row on
            // first use.
            if (dto.CategoryID <= 0)
                throw new Exception("一级分类ID不正确");

            var data = await this.GetCategoryById(dto.CategoryID);

            // A null Define is stored as an empty string. GetParentCategory and GetMainCategorys
            // treat an empty Define as absent and fall back to the other description.
            data.Define = dto.Define ?? "";
            data.UpdateBy= _CurrentUser.UserName;
            data.UpdateAt= DateTime.Now;
            await this.DbContext.UpdateAsync<Valrelio.Entity.Models.Category>(data);
            return "操作成功";
        }

        /// <summary>
        /// 获取定义(最上面的蓝色文字)
        /// </summary>
        /// <returns></returns>
        public async Task<CategoryDefineViewModel> GetCategoryDefine(int categoryId)
        {
            if (categoryId <= 0)
                throw new Exception("一级分类ID不正确");

            // Reading the Define can also insert the local row, because GetCategoryById creates it
            // when missing.
            var data = await this.GetCategoryById(categoryId);
            return new CategoryDefineViewModel() { Define = data.Define };
        }

        /// <summary>
        /// 通过categoryId获取类别
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        private async Task<Valrelio.Entity.Models.Category> GetCategoryById(int categoryId)
        {
            // An existing local row is returned as is; the cache is consulted only when none
            // exists.
            var data = await this.DbContext.Query<Valrelio.Entity.Models.Category>().FirstOrDefaultAsync(f => f.ID == categoryId);
            if (data != null)
                return data;

            var categorys = RedisHelper.Get<List<CategoryModel>>("MainCategorys");
            if (categorys == null || categorys.Count == 0)
                throw new Exception("一级分类数据为空");

            // An ID that is not among the cached parents throws, so rows are created only for
            // cached parents.
            var category = categorys.FirstOrDefault(f => f.CategoryID == categoryId);
            if (category == null)
                throw new Exception("不存在该一级分类数据");

            // If the local table is completely empty, every cached parent is inserted in one batch
            // and the requested one is returned from that batch. Otherwise only the requested row
            // is inserted. For example, an empty table with 12 cached parents inserts 12 rows.
            var categorysInDb = this.DbContext.Query<Valrelio.Entity.Models.Category>().ToList();
            if (categorysInDb == null || categorysInDb.Count == 0)
            {
                var listEntity = new List<Valrelio.Entity.Models.Category>();
                categorys.ForEach(f => {
                    // Seeded rows carry only ID, CategoryName and CreateBy "Admin"; all content
                    // fields start unset.
                    listEntity.Add(new Valrelio.Entity.Models.Category() { ID = f.CategoryID, CategoryName = f.CategoryName, CreateBy = "Admin" });
                });
                this.DbContext.InsertRange<Valrelio.Entity.Models.Category>(listEntity);
                return listEntity.FirstOrDefault(f => f.ID == categoryId);
            }
            else
            {
                // Only the requested category is added, with the cached name and CreateBy "Admin".
                var entity = new Valrelio.Entity.Models.Category { ID = categoryId, CategoryName = category.CategoryName, CreateBy = "Admin" };
                this.DbContext.Insert<Valrelio.Entity.Models.Category>(entity);
                return entity;
            }
        }

        #endregion

        #region 关联文章、资料

        #region 关联文章
        /// <summary>
        /// 关联文章
        /// </summary>
        /// <param name="id">类别ID</param>
        /// <returns></returns>
        public List<ArticleEx> GetCategoryArticleList(int id)
        {
            var categoryArticleEXList = new List<ArticleEx>();
            var articleList = new List<Article>();
 
            // Every article is loaded once and matched in memory against the stored ID list.
            articleList = this.DbContext.Query<Article>().ToList();
            var category = DbContext.Query<Valrelio.Entity.Models.Category>().FirstOrDefault(a => a.ID == id);
            // A missing local row or a missing or empty ArticleIDs field yields an empty list.
            if (string.IsNullOrEmpty(category?.ArticleIDs))
            {
                return categoryArticleEXList;
            }
            // ArticleIDs is split on commas, and each piece is compared exactly with
            // ArticleID.ToString(). Output follows the stored order and skips IDs with no article.
            // For example, "3,9,12" with article 9 gone yields articles 3 and 12.
            foreach (string tartiinfo in category.ArticleIDs.Split(','))
            {
                var tartinfo = articleList.FirstOrDefault(f => f.ArticleID.ToString() == tartiinfo);
                if (tartinfo != null)
                {
                    // Each matched article is copied into an ArticleEx, with its detail-page link
                    // built by UrlHandler.
                    categoryArticleEXList.Add(new ArticleEx
                    {
                        ArticleID = tartinfo.ArticleID,
                        ArticleTitle = tartinfo.ArticleTitle,
                        ArticleType = tartinfo.ArticleType,
                        PublishTime = tartinfo.PublishTime,
                        CoverUrl = tartinfo.CoverUrl,
                        Tag = tartinfo.Tag,
                        RedirectUrl = tartinfo.RedirectUrl,
                        Abstract = tartinfo.Abstract,
                        CreateTime = tartinfo.CreateTime,
                        LinkUrl = UrlHandler.GetUrl(tartinfo, LinkLocation.ArticleDetail)
                    });
                }
            }
             
            return categoryArticleEXList;
        }

        /// <summary>
        /// 关联文章保存
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string SaveCategoryArticle(CategoryArticleDto dto)
        {
            // A null dto is reported as a Warning rather than a plain exception.
            if (dto == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            // The row is found by CategoryID directly, with no cache fallback. The dto is mapped
            // onto it with MapTo, and the whole row is written back.
            var data = DbContext.Query<Valrelio.Entity.Models.Category>().FirstOrDefault(a => a.ID == dto.CategoryID);
            dto.MapTo(data);
            DbContext.Update<Valrelio.Entity.Models.Category>(data);

            return "保存成功";
        }
        #endregion
        #region Overview&VideoUrl
        /// <summary>
        /// 分类概述 保存
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task<string> SaveMainCategoryOverView(SaveCategoryOverViewViewModel viewModel)
        {
            // CategoryId must carry a value; the local row is created from the cache if it is
            // missing.
            var data = await this.GetCategoryById(viewModel.CategoryId.Value);

            // A null OverView is stored as an empty string.
            data.OverView = viewModel.OverView ?? "";
            data.UpdateBy = _CurrentUser.UserName;
            data.UpdateAt= DateTime.Now;
            await this.DbContext.UpdateAsync<Valrelio.Entity.Models.Category>(data);
            return "操作成功";
        }

        /// <summary>
        /// 分类概述 获取
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public async Task<MainCategoryOverViewDto> GetMainCategoryOverView(int categoryId)
        {
            // Reading the overview can insert the local row through GetCategoryById.
            var data = await this.GetCategoryById(categoryId);
            return new MainCategoryOverViewDto() { OverView = data.OverView };
        }

        /// <summary>
        /// 分类概述 上传
        /// </summary>
        /// <returns></returns>
        public UploadResult UploadCategoryFile()
        {
            // Uploads go into a folder named by the server's local date in yyyyMMdd form.
            var path = "/res/category/overview/" + DateTime.Now.ToString("yyyyMMdd");
            var result = _commonService.UploadFile(path);
            // Success is detected by comparing state with the text of ResultType.Success. Any
            // other state becomes a Warning carrying the upload service's message.
            if (result.state == ResultType.Success.ToString())
            {
                return result;
            }
            else
            {
                throw new Warning(result.message);
            }

        }

        /// <summary>
        /// 视频URL 保存
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task<string> SaveMainCategoryVideoUrl(SaveCategoryVideoUrlViewModel viewModel)
        {
            // CategoryId must carry a value; the row is created from the cache if missing.
            var data = await this.GetCategoryById(viewModel.CategoryId.Value);

            // A null VideoUrl is stored as an empty string.
            data.VideoUrl = viewModel.VideoUrl ?? "";
            data.UpdateBy = _CurrentUser.UserName;
            data.UpdateAt= DateTime.Now;
            await this.DbContext.UpdateAsync<Valrelio.Entity.Models.Category>(data);
            return "操作成功";
        }

        /// <summary>
        /// 视频URL 获取
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public async Task<MainCategoryVideoDto> GetMainCategoryVideoUrl(int categoryId)
        {
            // Reading the video URL can insert the local row through GetCategoryById.
            var data = await this.GetCategoryById(categoryId);
            return new MainCategoryVideoDto() { VideoUrl = data.VideoUrl };
        }
        #endregion

        #endregion
    }
}
