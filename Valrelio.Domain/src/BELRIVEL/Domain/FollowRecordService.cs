/*
 * Saves follow-up records tied to an order, updating the row with the same ID if one exists and
 * inserting a new one otherwise, and deletes records by ID; both return a fixed message string.
 */
using System;
using System.Linq;
using BELRIVEL.Entity;
using TALVARIO.Util;
using TALVARIO.Log;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace BELRIVEL.Domain
{
    public class FollowRecordService : AppServiceBase<FollowRecord>, IFollowRecordService
    {
        /// <summary>
        /// 添加和修改跟进记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string SaveFollowRecord(FollowRecord model)
        {
            // A source bill ID that converts to an empty Guid is rejected with a Warning before
            // any database access.
            if (model.SourceBillID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到订单ID");
            }
            // Update versus insert depends only on whether a row with this ID already exists.
            var entity = DbContext.Query<FollowRecord>().Where(a => a.ID == model.ID).FirstOrDefault();
            if (entity != null)
            {
                model.MapTo(entity);
                entity.UpdateTime = DateTime.Now;
                DbContext.Update(entity);
            }
            else
            {
                // The new entity gets the current time as both its creation and its update time.
                entity = new FollowRecord();
                model.MapTo(entity);
                entity.CreateTime = DateTime.Now;
                entity.UpdateTime = DateTime.Now;
                DbContext.Insert(entity);
            }

            return "保存成功";
        }

        public string DeleteFollowRecord(int? ID)
        {

            // The same message is returned whether or not any row matched.
            DbContext.Delete<FollowRecord>(a => a.ID == ID);
            return "删除成功";
        }

    }
}
