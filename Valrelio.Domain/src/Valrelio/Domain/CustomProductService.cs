/*
 * Keeps a table of CustomProduct rows keyed by ProductID, each with a CategoryID and featured, hot
 * and new flags. AddCustomProducts sends products not yet in the table to the "productindex"
 * Elasticsearch index and then inserts them, and moves rows already present into the requested
 * category. GetCustomProductPageList filters the rows and pages them by UpdateTime. It then fills
 * each result with a category name from a Redis-cached list and with grades, picture, currency and
 * quantity from the injected productService. The bulk update and removal methods take the product
 * IDs from the same list DTO.
 */
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using Chloe.SqlServer;
using Valrelio.Entity;
using Valrelio.Entity.Service;
using Valrelio.Util;
using Nest;
using TALVARIO.Log;
using TALVARIO.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;

namespace Valrelio.Domain
{
    public class CustomProductService : AppServiceBase<CustomProduct>, ICustomProductService
    {
        /// <summary>
        /// Assigned from outside. It is only used by GetCustomProductPageList, and only when a page
        /// has results.
        /// </summary>
        public ProductService productService { get; set; }
        public string AddCustomProducts(CustomProductListInputDto result)
        {
            // This is a deferred sequence over the input list, not a stored list. Contains, Except
            // and the later Where each enumerate it again.
            var productIds = result.ProductList.Select(a => a.ProductID);
            var customProductList = DbContext.Query<CustomProduct>().Where(a => productIds.Contains(a.ProductID)).ToList();
            var customProductIds = customProductList.Select(a => a.ProductID).ToList();
            // Except also drops duplicates. For example, input IDs 1,2,2,3 with an existing row
            // for 2 give newIds 1,3.
            var newIds = productIds.Except(customProductIds);

            if (!newIds.IsListEmpty())
            {
                var productList = result.ProductList.Where(a => newIds.Contains(a.ProductID)).ToList();
                var esproductList = productList.MapTo(new List<Product>());
                // Indexing runs before any insert. If it fails, the Warning leaves this call with
                // no inserts and no category changes to the rows that already exist.
                var indexResult = CommonHandler.client.IndexMany(esproductList, "productindex");
                if (!indexResult.IsValid) { throw new Warning("Es添加产品不成功"); }


                productList.ForEach(a =>
                {
                    var model = new CustomProduct();
                    a.MapTo(model);
                    // The request's CategoryID wins when it is non-zero, otherwise the product's
                    // own is used. Request 5 with product 7 gives 5, and request 0 with product 7
                    // gives 7. Only when both are zero does the else branch store 0.
                    if(result.CategoryID.ToInt32() != 0 || a.CategoryID != 0)
                    {
                        model.CategoryID = result.CategoryID == 0 ? a.CategoryID : result.CategoryID;
                    }
                    else
                    {
                        model.CategoryID = 0;
                    }
                    model.CreateTime = DateTime.Now;
                    model.UpdateTime = DateTime.Now;
                    DbContext.Insert(model);
                });
            }
            // Rows that already existed are changed only when the request carries a positive
            // CategoryID. Otherwise they stay as they were, and the same success text is returned.
            customProductList.ForEach(a =>
            {
                if (result.CategoryID > 0)
                {
                    DbContext.TrackEntity(a);
                    a.CategoryID = result.CategoryID;
                    a.UpdateTime = DateTime.Now;
                    DbContext.Update(a);
                }

            });
            return "添加成功";
        }

        public async System.Threading.Tasks.Task<PageResult<CustomProductEx>> GetCustomProductPageList(CustomProductQuery query)
        {
          

            // Each filter narrows the same query and is added only when its criterion is set: a
            // non-zero category, a non-empty text or a non-null flag. An empty query therefore
            // pages over every row.
            var pageList = DbContext.Query<CustomProduct>();
            if (query.CategoryID.ToInt32() != 0)
            {
                pageList = pageList.Where(a => a.CategoryID == query.CategoryID);
            }
            if (!query.PartNo.IsEmpty())
            {
                // PartNo and MFG match as substrings, not as whole values.
                pageList = pageList.Where(a => a.PartNo.Contains(query.PartNo));
            }
            if (!query.MFG.IsEmpty())
            {

                pageList = pageList.Where(a => a.MFG.Contains(query.MFG));
            }
            if (query.IsFeatured.HasValue)
            {
                pageList = pageList.Where(a => a.IsFeatured == query.IsFeatured);
            }
            if (query.IsHot.HasValue)
            {
                pageList = pageList.Where(a => a.IsHot == query.IsHot);
            }
            if (query.IsNew.HasValue)
            {
                pageList = pageList.Where(a => a.IsNew == query.IsNew);
            }


            // The most recently changed rows come first, and the paging values are read from query
            // itself.
            var resultList = await pageList.OrderByDesc(a => a.UpdateTime).ToPageListAsync(query);

            var resultExList = resultList.MapTo<PageResult<CustomProductEx>>();
            if (!resultExList.ResultList.IsListEmpty())
            {
                var categoryIds = resultList.Select(a => a.CategoryID).ToArray();
                // Category names come from the cached "MainCategorys" entry, not from the
                // database, and are narrowed to the categories on this page.
                var _categoryList = RedisHelper.Get<List<Info_AllCategory>>("MainCategorys");
                var categoryList = _categoryList.Where(a => categoryIds.Contains(a.CategoryID.Value)).ToList();
                var productIds = resultList.Select(p => p.ProductID).ToList();
                // Product details are fetched in one call for the whole page and then matched to
                // rows by ProductID.
                var productExList = productService.GetESProducts(productIds);
                productService.HandleData(productExList, true, true, true);

                // A row with no matching category keeps CategoryName unset, and a row with no
                // matching product keeps its mapped grades, picture, currency and quantity.
                resultExList.ResultList.ForEach(a =>
               {
                   var category = categoryList.FirstOrDefault(c => c.CategoryID == a.CategoryID);
                   if (category != null) { a.CategoryName = category.CategoryName; }

                   var product = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);
                   if (product != null)
                   {
                       a.GradsList = product.GradsList;
                       a.PicUrl = product.PicUrl;
                       a.Currency = product.Currency;                       
                       a.MallQty = product.MallQty;
                   }

               });
            }
            return resultExList;
        }
        public CustomProduct GetCustomProduct(int productID)
        {
            // Returns null when no row has this ProductID.
            return DbContext.Query<CustomProduct>().FirstOrDefault(a => a.ProductID == productID);

        }
        public string UpdateCustomProductList(CustomProductListInputDto result)
        {
            if (result.ProductIds.IsListEmpty()) { throw new Warning("请勾选需要操作的产品"); }

            // Each flag has its own enable switch, and each enabled flag runs a separate bulk
            // update over the selected IDs. A flag whose switch is not true is left unchanged even
            // if its value is filled in.
            if (result.EnableIsFeatured.ToBooleanHasNull())
            {
                DbContext.Update<CustomProduct>(a => result.ProductIds.Contains(a.ProductID), a => new CustomProduct
                {
                    IsFeatured = result.IsFeatured,
                    UpdateTime = DateTime.Now
                });
            }
            if (result.EnableIsHot.ToBooleanHasNull())
            {
                DbContext.Update<CustomProduct>(a => result.ProductIds.Contains(a.ProductID), a => new CustomProduct
                {
                    IsHot = result.IsHot,
                    UpdateTime = DateTime.Now

                });
            }
            if (result.EnableIsNew.ToBooleanHasNull())
            {
                DbContext.Update<CustomProduct>(a => result.ProductIds.Contains(a.ProductID), a => new CustomProduct
                {
                    IsNew = result.IsNew,
                    UpdateTime = DateTime.Now

                });
            }

            return "更新成功";
        }
        public string UpdateCustomProduct(int productID, CustomProductInputDto model)
        {
            if (model == null) { throw new Warning("没有需要保存的对象"); }
            var obj = new CustomProduct();
            // A non-zero productID must match an existing row or a Warning is thrown. The loaded
            // row gets a fresh UpdateTime before model is mapped onto it.
            if (productID.ToInt32() != 0)
            {
                obj = DbContext.Query<CustomProduct>().FirstOrDefault(p => p.ProductID == productID);
                if (obj == null) { throw new Warning("未查询到当前产品"); }
                obj.UpdateTime = DateTime.Now;
            }
            model.MapTo(obj);
            DbContext.Update(obj);
            return "更新成功";
        }
        public string DelCustomProduct(CustomProductListInputDto result)
        {
            if (result.ProductIds.IsListEmpty()) { throw new Warning("请勾选需要移除的产品"); }
            // With a CategoryID, only the selected rows in that category are detached by setting
            // their CategoryID to 0, and they stay in the table. Without one, the selected rows
            // are deleted whatever their category.
            if (result.CategoryID.ToInt32() != 0)
            {
                DbContext.Update<CustomProduct>(a => a.CategoryID == result.CategoryID && result.ProductIds.Contains(a.ProductID), a => new CustomProduct
                {
                    CategoryID = 0,
                    UpdateTime = DateTime.Now
                });
            }
            else
            {
                DbContext.Delete<CustomProduct>(a => result.ProductIds.Contains(a.ProductID));
            }
            return "移除成功";
        }

        
    }
}
