/*
 * Manages custom category rows through the DbContext inherited from AppServiceBase: inserting
 * categories not yet stored, a filtered paged listing, lookup by CategoryID, bulk flag updates, a
 * single save that updates or inserts, and bulk deletion. Each method queries or writes the
 * database directly. The write methods return a fixed status message on success and throw Warning
 * for bad input. Rows are keyed on CategoryID throughout, so the bulk add skips IDs that are
 * already stored instead of overwriting them.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Valrelio.Domain
{
    /// <summary>
    /// 自定义分类服务
    /// </summary>
    public class CustomCategoryService : AppServiceBase<CustomCategory>, ICustomCategoryService
    {
        /// <summary>
        /// 批量添加自定义分类
        /// </summary>
        public string AddCustomCategorys(CustomCategoryListInputDto result)
        {
            //查询已处理的分类id
            IEnumerable<int?> categoryIds = result.CategoryList.Select(a => a.CategoryID);
            // Fetches, in one query, those incoming CategoryIDs that already have a row;
            // categoryIds is a deferred projection, so it is enumerated again here and by Except
            // below.
            List<int?> customIds = DbContext.Query<CustomCategory>().Where(a => categoryIds.Contains(a.CategoryID)).Select(a => a.CategoryID).ToList();
            //获取差集
            IEnumerable<int?> newIds = categoryIds.Except(customIds);
            // Example: incoming IDs 1, 2, 3 with 2 already stored give newIds 1, 3; when every ID
            // is already stored nothing is inserted and the success message is still returned.
            if (newIds != null && newIds.Any())
            {
                // Except yields distinct IDs, but this filter runs over CategoryList itself, so an
                // ID repeated in the input is inserted once per occurrence.
                result.CategoryList.Where(a => newIds.Contains(a.CategoryID)).ToList().ForEach(a =>
                {
                    var model = new CustomCategory();
                    // A null CategoryID that is not already stored reaches this line, and .Value
                    // then throws.
                    model.CategoryID = a.CategoryID.Value;
                    model.CategoryName = a.CategoryName;
                    // The incoming CustomName is stored in StandCategory.
                    model.StandCategory = a.CustomName;
                    model.CreateTime = DateTime.Now;
                    model.UpdateTime = DateTime.Now;
                    // Each new row is inserted with its own call, one statement per category.
                    DbContext.Insert(model);
                });
            }
            return "添加成功";
        }

        /// <summary>
        /// 自定义分类分页列表
        /// </summary>
        public PageResult<CustomCategory> GetCustomCategoryPageList(CustomCategoryQuery query)
        {
            var queryData = DbContext.Query<CustomCategory>();
            // Each filter narrows the query only when its input is supplied; with no filters,
            // every row is paged.
            if (!query.CategoryName.IsEmpty())
            {
                queryData = queryData.Where(a => a.CategoryName.Contains(query.CategoryName));
            }

            // When the flag converts to true, only rows with InNavigation true are kept; otherwise
            // this flag adds no filter, so the listing cannot be limited to rows where it is
            // false.
            if (query.InNavigation.ToBooleanHasNull())
            {
                queryData = queryData.Where(a => a.InNavigation == true);
            }

            if (query.InPopular.ToBooleanHasNull())
            {
                queryData = queryData.Where(a => a.InPopular == true);
            }
            // Orders by the newest UpdateTime, so rows changed through the update methods move to
            // the top, and pages using the paging values carried by query.
            PageList<CustomCategory> modelList = queryData.OrderByDesc(a => a.UpdateTime).ToPageList(query);

            var result = new PageResult<CustomCategory>();
            modelList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取自定义分类实例
        /// </summary>
        public CustomCategory GetCustomCategory(int categoryId)
        {
            // Returns null when no row has this CategoryID.
            var result = DbContext.Query<CustomCategory>().FirstOrDefault(a => a.CategoryID == categoryId);
            return result;
        }

        /// <summary>
        /// 更新自定义分类列表
        /// </summary>
        public string UpdateCustomCategoryList(CustomCategoryListInputDto result)
        {
            if (result.CategoryIDs.IsListEmpty())
            {
                throw new Warning("请勾选需要操作的分类");
            }
            // Runs as one update over all matched IDs and overwrites both InNavigation and
            // InPopular with the input values; IDs that have no row are simply not matched.
            DbContext.Update<CustomCategory>(a => result.CategoryIDs.Contains(a.CategoryID), a => new CustomCategory() { InNavigation = result.InNavigation, InPopular = result.InPopular, UpdateTime = DateTime.Now });
            return "更新成功";
        }

        /// <summary>
        /// 保存自定义分类
        /// </summary>
        public string UpdateCustomCategory(int categoryID, CustomCategoryInputDto model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            var custModel = new CustomCategory();
            // When categoryID is zero or negative, a blank entity is mapped and inserted as a new
            // row.
            if (categoryID > 0)
            {
                // An existing row must be found; the mapping below then overwrites its fields with
                // the DTO values.
                custModel = DbContext.Query<CustomCategory>().FirstOrDefault(p => p.CategoryID == categoryID);
                if (custModel == null)
                {
                    throw new Warning("未查询到当前分类");
                }
                else
                {
                    custModel.UpdateTime = DateTime.Now;
                }
            }
            // On the insert path this method sets no CreateTime or UpdateTime, so those hold
            // whatever the mapping supplies.
            model.MapTo(custModel);
            if (categoryID > 0)
            {
                DbContext.Update<CustomCategory>(custModel);
            }
            else
            {
                DbContext.Insert(custModel);
            }
            return "更新成功";
        }

        /// <summary>
        /// 删除自定义分类
        /// </summary>
        public string DelCustomCategory(int?[] categoryIds)
        {
            if (categoryIds.IsListEmpty())
            {
                throw new Warning("请勾选需要移除的分类");
            }

            // A single delete over all listed IDs; IDs that have no row are ignored.
            DbContext.Delete<CustomCategory>(a => categoryIds.Contains(a.CategoryID));
            return "移除成功";
        }
    }
}
