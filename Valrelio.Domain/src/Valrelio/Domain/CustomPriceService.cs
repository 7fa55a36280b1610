/*
 * Manages custom pricing rows keyed on ProductID: a paged listing filtered by part number and
 * three enable flags, lookup by product, a save that updates or inserts, and bulk deletion. The
 * save validates the lead-time fields only when lead-time quantity is enabled. It then looks up
 * the row by ProductID to choose between update and insert. Failures are reported by throwing
 * Warning.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Valrelio.Domain
{
    /// <summary>
    /// 自定义定价服务
    /// </summary>
    public class CustomPriceService : AppServiceBase<CustomPrice>, ICustomPriceService
    {
        /// <summary>
        /// 自定义定价分页列表
        /// </summary>
        public PageResult<CustomPrice> GetCustomPricePageList(CustomPriceQuery query)
        {
            var queryData = DbContext.Query<CustomPrice>();
            if (query.PartNo.IsNotEmpty())
            {
                queryData = queryData.Where(a => a.PartNo.Contains(query.PartNo));
            }

            // The three enable flags are each matched for equality only when supplied, so a false
            // value selects disabled rows.
            if (query.EnabledLeadTimeQty != null)
            {
                queryData = queryData.Where(a => a.EnabledLeadTimeQty == query.EnabledLeadTimeQty);
            }
            if (query.EnabledPrice != null)
            {
                queryData = queryData.Where(a => a.EnabledPrice == query.EnabledPrice);
            }
            if (query.EnabledQty != null)
            {
                queryData = queryData.Where(a => a.EnabledQty == query.EnabledQty);
            }
            // Newest CreateTime first; paging then uses the values carried by query.
            queryData = queryData.OrderByDesc(a => a.CreateTime);
            PageList<CustomPrice> modelList = queryData.ToPageList(query);

            var result = new PageResult<CustomPrice>();
            modelList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取自定义定价实例
        /// </summary>
        public CustomPrice GetCustomPrice(int? productID)
        {
            // IDs whose ToInt32 value is zero or less are rejected before querying; a missing row
            // still returns null.
            if (productID.ToInt32() <= 0)
            {
                throw new Warning("未获取到记录ID");
            }
            var result = DbContext.Query<CustomPrice>().FirstOrDefault(a => a.ProductID == productID);
            return result;
        }

        /// <summary>
        /// 保存自定义定价
        /// </summary>
        public string SaveCustomPrice(CustomPriceInputDto model)
        {
            // The check is below zero, so a ProductID of 0 passes here although GetCustomPrice
            // rejects 0.
            if (model == null || model.ProductID.ToInt32() < 0)
            {
                throw new Warning("未获取到需要保存的对象");
            }
            // Example: with lead-time quantity enabled, LeadTimeQty 0 or a blank LeadTime throws;
            // when it is disabled, neither field is checked.
            if (model.EnabledLeadTimeQty)
            {
                if (model.LeadTimeQty <= 0)
                {
                    throw new Warning("期货数量不正确");
                }
                if (string.IsNullOrWhiteSpace(model.LeadTime))
                {
                    throw new Warning("请填写周期");
                }
            }
            // ProductID decides between updating the existing row and inserting a new one.
            var custModel = DbContext.Query<CustomPrice>().FirstOrDefault(p => p.ProductID == model.ProductID);
            if (custModel != null)
            {
                model.MapTo(custModel);
                // Set after the mapping so this timestamp is the one stored, whatever the DTO
                // carried.
                custModel.UpdateTime = DateTime.Now;
                DbContext.Update<CustomPrice>(custModel);
            }
            else
            {
                custModel = new CustomPrice();
                model.MapTo(custModel);
                // Both timestamps are set after the mapping, for the same reason.
                custModel.CreateTime = DateTime.Now;
                custModel.UpdateTime = DateTime.Now;
                DbContext.Insert<CustomPrice>(custModel);
            }
            return "保存成功";

        }

        /// <summary>
        /// 删除自定义定价
        /// </summary>
        public string DelCustomPrice(int?[] productIDs)
        {
            if (productIDs == null || !productIDs.Any())
            {
                throw new Warning("请勾选需要移除的个性化定价");
            }
            // A single delete over every listed ProductID; IDs without a row are ignored.
            DbContext.Delete<CustomPrice>(a => productIDs.Contains(a.ProductID));
            return "移除成功";
        }
    }
}
