/*
 * Stores new-arrival records keyed by Guid and serves them to the admin side and to the display
 * side. The admin methods page, load, save and delete records; SaveNewArrival inserts when the id
 * converts to Guid.Empty and otherwise updates the stored row. GetNewArrivalList returns enabled
 * arrivals published in the last three months, newest first, and fills each with a product link
 * and manufacturer details from productService.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;

using System.Linq;

namespace Valrelio.Domain
{
    public class NewArrivalService : AppServiceBase<NewArrival>, INewArrivalService
    {
        public ProductService productService { get; set; }

        /// <summary>
        /// 取分页数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<NewArrival> GetPageList(NewArrivalQuery query)
        {

            var queryNewArrivalList = DbContext.Query<NewArrival>();

            // Filters combine with AND; StartTime and EndTime are inclusive bounds on PublishTime,
            // so a range from the first to the tenth of a month keeps rows published at either
            // end.
            if (!string.IsNullOrEmpty(query.PartNo))
            {
                queryNewArrivalList = queryNewArrivalList.Where(a => a.PartNo.Contains(query.PartNo));
            }

            if (query.StartTime.HasValue)
            {
                queryNewArrivalList = queryNewArrivalList.Where(a => a.PublishTime >= query.StartTime);
            }


            if (query.EndTime.HasValue)
            {
                queryNewArrivalList = queryNewArrivalList.Where(a => a.PublishTime <= query.EndTime);
            }

            // The page is ordered by CreateTime, not by the PublishTime that the date filters use.
            queryNewArrivalList = queryNewArrivalList.OrderByDesc(a => a.CreateTime);

            var pagedResult = queryNewArrivalList.ToPageList(query, false);

            return pagedResult.MapTo<PageResult<NewArrival>>();

        }

        /// <summary>
        /// 取单个对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NewArrival GetNewArrival(Guid? id)
        {
            // Ids that convert to Guid.Empty are rejected before any query runs.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            var entity = DbContext.Query<NewArrival>().FirstOrDefault(a => a.ID == id);

            if (entity == null)
            {
                throw new Warning("未查询到记录");
            }

            return entity;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public Guid? SaveNewArrival(Guid? id, NewArrivalInputDto model)
        {
            // The input is validated before the database is read, and the id alone decides whether
            // this call inserts or updates.
            model.Validate();

            NewArrival entity = null;

            SQLAction actionType = SQLAction.Insert;

            if (id.ToGuid() != Guid.Empty)
            {
                //编辑操作
                entity = DbContext.Query<NewArrival>().FirstOrDefault(p => p.ID == id);

                if (entity == null)
                {
                    throw new Warning("未查询到当前记录");
                }

                // Tracking starts before the input is mapped on, so the later Update can see which
                // fields the mapping changed.
                DbContext.TrackEntity(entity);

                actionType = SQLAction.Update;

            }
            else
            {
                entity = new NewArrival();

                // The new record's key is generated here, not by the database, and it is what the
                // method returns after the insert.
                entity.ID = Guid.NewGuid();

                entity.CreateTime = DateTime.Now;
            }

            model.MapTo(entity);

            // 保存数据
            if (actionType == SQLAction.Insert)
            {
                entity = DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }

            return entity.ID;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteNewArrival(Guid? id)
        {

            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            DbContext.Delete<NewArrival>(a => a.ID == id);

            // The same message is returned whether or not a row matched the id.
            return "删除成功";
        }


        /// <summary>
        /// 取新货到货数据
        /// </summary>
        /// <returns></returns>
        public List<NewArrivalOutputDto> GetNewArrivalList()
        {
            // Keeps enabled rows published strictly after now minus three calendar months.
            var list = DbContext.Query<NewArrival>().Where(a => a.PublishTime > DateTime.Now.AddMonths(-3) && a.IsEnabled ==true).ToList();

            if (list.IsListEmpty())
            {
                return new List<NewArrivalOutputDto> { };
            }

            // Sorted newest publish time first in memory, after loading.
            var newArrivalList = list.OrderByDescending(a => a.PublishTime).MapTo<List<NewArrivalOutputDto>>();

            //补充其他信息
            List<int?> pctIdList = newArrivalList.Select(p => p.ProductID).ToList();

            var productExList = productService.GetESProducts(pctIdList);

            productService.HandleData(productExList, true, true, true);

            if(!newArrivalList.IsListEmpty())
            {
                newArrivalList.ForEach(a => {

                    // The null-conditional lets rows stay without links if no product list came
                    // back; rows whose product is missing keep empty URLs and picture.
                    var product = productExList?.FirstOrDefault(p => p.ProductID == a.ProductID);

                    if (product != null)
                    {
                        // The product URL comes from UrlHandler for the product detail location,
                        // with both extra arguments empty.
                        a.ProductUrl = UrlHandler.GetUrl(product, LinkLocation.ProductDetail, "", "");
                        a.MFGUrl= product.MfgUrl;
                        a.MfgPic = product.Manufacturer?.Image;
                    }

                });
            }

            return newArrivalList;
        }
    }
}
