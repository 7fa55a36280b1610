/*
 * Manages custom manufacturer rows keyed on MfgID, following the same flow as the category
 * service: inserting only IDs not yet stored, a paged listing, lookup, bulk flag updates, save and
 * bulk deletion. It differs in three ways. The listing compares each supplied flag for equality,
 * so false can be filtered on. The bulk update picks a single flag by a condition code. The save
 * always issues an Update, never an Insert.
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
    /// 自定义品牌服务
    /// </summary>
    public class CustomManufacturerService : AppServiceBase<CustomManufacturer>, ICustomManufacturerService
    {
        /// <summary>
        /// 批量添加自定义品牌
        /// </summary>
        public string AddCustomManufacturers(CustomManufacturerListInputDto result)
        {
            //查询已处理的品牌id
            IEnumerable<int?> mfgIds = result.MfgList.Select(a => a.MfgID);
            // Fetches, in one query, those incoming MfgIDs that already have a row.
            List<int?> customIds = DbContext.Query<CustomManufacturer>().Where(a => mfgIds.Contains(a.MfgID)).Select(a => a.MfgID).ToList();
            //获取差集
            IEnumerable<int?> newIds = mfgIds.Except(customIds);
            // Example: incoming 5, 6 with 6 stored inserts only 5; repeated IDs in MfgList are
            // each inserted, because the filter below runs over the list, not over the distinct
            // newIds.
            if (newIds != null && newIds.Any())
            {
                result.MfgList.Where(a => newIds.Contains(a.MfgID)).ToList().ForEach(a =>
                {
                    var model = new CustomManufacturer();
                    // MfgID is copied as a nullable value without a .Value call.
                    model.MfgID = a.MfgID;
                    model.MfgName = a.MfgName;
                    model.CreateTime = DateTime.Now;
                    model.UpdateTime = DateTime.Now;
                    DbContext.Insert(model);
                });
            }
            return "添加成功";
        }

        /// <summary>
        /// 自定义品牌分页列表
        /// </summary>
        public PageResult<CustomManufacturer> GetCustomManufacturerPageList(CustomManufacturerQuery query)
        {
            var queryData = DbContext.Query<CustomManufacturer>();
            if (!query.MfgName.IsEmpty())
            {
                queryData = queryData.Where(a => a.MfgName.Contains(query.MfgName));
            }

            // An equality match, so a supplied false keeps only rows whose InNavigation is false.
            if (query.InNavigation != null)
            {
                queryData = queryData.Where(a => a.InNavigation == query.InNavigation);
            }

            if (query.InFeatured != null)
            {
                queryData = queryData.Where(a => a.InFeatured == query.InFeatured);
            }
            // Newest CreateTime first, whereas the category listing orders by UpdateTime.
            PageList<CustomManufacturer> modelList = queryData.OrderByDesc(a => a.CreateTime).ToPageList(query);

            var result = new PageResult<CustomManufacturer>();
            modelList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取自定义品牌实例
        /// </summary>
        public CustomManufacturer GetCustomManufacturer(int mfgId)
        {
            // Returns null when no row has this MfgID.
            var result = DbContext.Query<CustomManufacturer>().FirstOrDefault(a => a.MfgID == mfgId);
            return result;
        }

        /// <summary>
        /// 更新自定义品牌列表
        /// </summary>
        public string UpdateCustomManufacturerList(CustomManufacturerListInputDto result)
        {
            if (result.MfgIds.IsListEmpty())
            {
                throw new Warning("请勾选需要操作的品牌");
            }
            // Condition 2 sets InNavigation and 3 sets InFeatured to IsSelected; any other value
            // updates nothing yet still returns the success message.
            if (result.Condition == 2)
            {
                DbContext.Update<CustomManufacturer>(a => result.MfgIds.Contains(a.MfgID), a => new CustomManufacturer() { InNavigation = result.IsSelected, UpdateTime = DateTime.Now });
            }
            else if (result.Condition == 3)
            {
                DbContext.Update<CustomManufacturer>(a => result.MfgIds.Contains(a.MfgID), a => new CustomManufacturer() { InFeatured = result.IsSelected, UpdateTime = DateTime.Now });
            }
            return "更新成功";
        }

        /// <summary>
        /// 保存自定义品牌
        /// </summary>
        public string UpdateCustomManufacturer(CustomManufacturerInputDto model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            var custModel = new CustomManufacturer();
            // When MfgID converts to a positive number the stored row is loaded, and a missing row
            // throws Warning.
            if (model.MfgID.ToInt32() > 0)
            {
                custModel = DbContext.Query<CustomManufacturer>().FirstOrDefault(p => p.MfgID == model.MfgID);
                if (custModel == null)
                {
                    throw new Warning("未查询到当前品牌");
                }
                else
                {
                    custModel.UpdateTime = DateTime.Now;
                }
            }
            model.MapTo(custModel);
            // Update is called on both paths, including when MfgID is not positive and custModel
            // is a fresh object.
            DbContext.Update<CustomManufacturer>(custModel);
            return "更新成功";
        }

        /// <summary>
        /// 删除自定义品牌
        /// </summary>
        public string DelCustomManufacturer(int?[] manufacturerIDs)
        {
            // A null or empty array is rejected before any delete is issued.
            if (manufacturerIDs == null || !manufacturerIDs.Any())
            {
                throw new Warning("请勾选需要移除的品牌");
            }
            // One delete statement for all listed IDs.
            DbContext.Delete<CustomManufacturer>(a => manufacturerIDs.Contains(a.MfgID));
            return "移除成功";
        }
    }
}
