/*
 * Saves and deletes follow records attached to a source bill, either a BOM or a sales order. Each
 * save method inserts a new record or updates an existing one, and appends newly uploaded file
 * URLs to the record's comma-separated list. When the saved record is new or is the bill's latest
 * by CreateTime, it copies the follow state onto the BomMaster (Type 1) or onto the SalesOrder.
 * SaveFollowRecordV2 treats a null or 0 ID as new without querying, and sets SourceBillID on new
 * records from the parsed Guid. It also removes duplicate URLs and does not throw when the bill
 * has no earlier record.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using TALVARIO.DB;
using Chloe.Extension;

namespace Valrelio.Domain
{
    public class FollowRecordService : AppServiceBase<FollowRecord>, IFollowRecordService
    {
        /// <summary>
        /// The upload steps call this property, so it must be set before a save that carries files.
        /// </summary>
        public ResourceService _resourceService { get; set; }
        public async Task<string> SaveFollowRecord(FollowRecordModel model)
        {
            // SourceBillID must convert to a non-empty Guid, otherwise a Warning is thrown before
            // anything is read or written.
            if (model.SourceBillID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到订单ID");
            }

            var followRecord = DbContext.Query<FollowRecord>().FirstOrDefault(a => a.ID == model.ID);
            var stateChange = false;
            var isNewRecord = false;
            if (followRecord != null)
            {
                model.MapTo(followRecord);
                followRecord.UpdateTime = DateTime.Now;

                // This reads stored data before the update is written. First() throws if the bill
                // has no record at all.
                var lastRecord = DbContext.Query<FollowRecord>()
                    .Where(x => x.SourceBillID == followRecord.SourceBillID).OrderByDesc(x => x.CreateTime).First();

                // An edit changes the bill's state only when the edited record is the bill's
                // newest one.
                stateChange = model.ID == lastRecord.ID;
            }
            else
            {
                isNewRecord = true;
                followRecord = new FollowRecord();
                model.MapTo(followRecord);
                followRecord.CreateTime = DateTime.Now;
                followRecord.UpdateTime = DateTime.Now;
                // A new record becomes the latest, so its state is always propagated.
                stateChange = true;
            }

            if (model.FormFiles != null)
            {
                List<string> urls = await _resourceService.UploadFiles(model.FormFiles, "/res/followRecord");
                if (urls != null && urls.Count > 0)
                {
                    // New URLs are appended and existing ones are kept, for example "a.png" plus
                    // ["b.png"] gives "a.png,b.png".
                    followRecord.FileUrls = followRecord.FileUrls.IsEmpty()
                        ? string.Join(",", urls)
                        : followRecord.FileUrls + "," + string.Join(",", urls);
                }
            }

            if (isNewRecord)
            {
                DbContext.Insert(followRecord);
            }
            else
            {
                DbContext.Update(followRecord);
            }

            if (stateChange)
            {
                // Type 1 targets BomMaster by BMID, and any other type targets SalesOrder by
                // OrderID. A missing target is skipped without error.
                if (model.Type == 1) //bom 跟踪记录
                {
                    var bomMaster = DbContext.Query<BomMaster>().FirstOrDefault(x => x.BMID == model.SourceBillID);
                    if (bomMaster != default)
                    {
                        bomMaster.FollowState = model.FollowState.ToInt();
                        DbContext.Update(bomMaster);
                    }
                }
                else
                {
                    var order = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == model.SourceBillID);
                    if (order != default)
                    {
                        order.FollowState = model.FollowState.ToInt();
                        DbContext.Update(order);
                    }
                }


            }

            return "保存成功";
        }

        /// <summary>
        /// 保存跟踪记录（已上传的图片不会被删除）
        /// </summary>
        public async Task<string> SaveFollowRecordV2(FollowRecordModel model)
        {
            Guid sourceBillId = model.SourceBillID.ToGuid();
            if (sourceBillId == Guid.Empty)
            {
                throw new Warning("未获取到订单ID");
            }

            // A null or 0 ID means a new record and skips the lookup.
            FollowRecord followRecord = (!model.ID.HasValue || model.ID.Value == 0) ? null : DbContext.Query<FollowRecord>().FirstOrDefault(a => a.ID == model.ID.Value);
            // 新增
            bool isNewRecord = followRecord == null;
            if (followRecord == null) followRecord = new FollowRecord();
            model.MapTo(followRecord);
            followRecord.UpdateTime = DateTime.Now;
            if (isNewRecord)
            {
                followRecord.CreateTime = DateTime.Now;
                // SourceBillID is set only on new records. Updates keep whatever value the mapping
                // put there.
                followRecord.SourceBillID = sourceBillId;
            }


            bool stateChange = false;
            if (isNewRecord)
            {
                stateChange = true;
            }
            else
            {
                var lastRecord = DbContext.Query<FollowRecord>().Where(x => x.SourceBillID == sourceBillId).OrderByDesc(x => x.CreateTime).FirstOrDefault();
                // When no stored record exists for the bill, the result is false instead of an
                // exception.
                stateChange = lastRecord != null && lastRecord.ID == followRecord.ID;
            }

            if (model.FormFiles != null && model.FormFiles.Count > 0)// 上传附件图片
            {
                List<string> urls = await _resourceService.UploadFiles(model.FormFiles, "/res/followRecord");
                if (urls != null && urls.Count > 0)
                {
                    // The existing list is split with empty entries dropped, the new URLs are
                    // appended and duplicates are removed. For example, "a,b" plus [b,c] gives
                    // "a,b,c".
                    var oldUrls = followRecord.FileUrls.IsEmpty() ? new List<string>() : followRecord.FileUrls.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                    oldUrls.AddRange(urls.ToList());
                    followRecord.FileUrls = string.Join(",", oldUrls.Distinct());
                }
            }

            if (isNewRecord)
            {
                DbContext.Insert(followRecord);
            }
            else
            {
                DbContext.Update(followRecord);
            }


            if (stateChange)
            {
                // The state is converted once and reused for whichever bill type is updated.
                int newState = model.FollowState.ToInt();
                if (model.Type == 1) //bom 跟踪记录
                {
                    var bomMaster = DbContext.Query<BomMaster>().FirstOrDefault(x => x.BMID == sourceBillId);
                    if (bomMaster != default)
                    {
                        bomMaster.FollowState = newState;
                        DbContext.Update(bomMaster);
                    }
                }
                else
                {
                    var order = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == sourceBillId);
                    if (order != default)
                    {
                        order.FollowState = newState;
                        DbContext.Update(order);
                    }
                }
            }

            return "保存成功";
        }

        public string DeleteFollowRecord(int? ID)
        {
            // Deletes by ID and returns the same message whatever the row count.
            DbContext.Delete<FollowRecord>(a => a.ID == ID);

            return "删除成功";
        }
    }
}
