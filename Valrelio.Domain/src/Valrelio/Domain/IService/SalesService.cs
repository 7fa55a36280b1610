/*
 * Maintains sales notices: creating and editing them, listing them a page at a time, reading their
 * edit history and removing them. An edit first copies the notice's current type, title and
 * content into a log row, then overwrites the notice. The log insert and the update share one
 * transaction, so both happen or neither does. State 2 marks a removed notice: the page list skips
 * it, and deletion sets it rather than removing the row. The history query returns the log rows
 * for one notice, newest first.
 */
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain.IService
{
    public class SalesService : AppServiceBase<SalesNotice>, ISalesService
    {
        /// <summary>
        /// 保存公告信息
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> SaveNotice(SaveNoticeDto dto)
        {
            // The title check runs before the transaction opens, so an empty title never starts
            // one.
            if (dto.Title.IsEmpty())
                throw new Warning("公告标题不能为空");
            DbContext.BeginTransaction();

            try
            {
                //如果Id有值则为编辑
                if (dto.Id.HasValue && dto.Id.Value > 0)
                {
                    // Only a positive Id is an edit; an Id of zero or below is saved as a new
                    // notice.
                    if (dto.Id.Value > 0)
                    {
                        //执行修改操作
                        var notice = await DbContext.Query<SalesNotice>().FirstOrDefaultAsync(x => x.Id == dto.Id) ?? throw new Warning("公告不存在");
                        //修改之前，将数据保存到日志副本
                        var log = new SalesNoticeLog
                        {
                            NoticeId = notice.Id,
                            Type = notice.Type,
                            TypeName = notice.TypeName,
                            Title = notice.Title,
                            Content = notice.Content,
                            CreatorId = _CurrentUser.UserID!.Value,
                            CreatorName = _CurrentUser.NickName,
                            CreateTime = DateTime.Now
                        };
                        // The log must be written before the fields below are overwritten, since
                        // it stores the values as they were before this edit.
                        await DbContext.InsertAsync(log);
                        notice.Type = dto.Type;
                        notice.TypeName = dto.TypeName;
                        notice.Title = dto.Title;
                        notice.Content = dto.Content;
                        // CreatorId and CreateTime are left as they are on edit; only UpdateTime
                        // records the change.
                        notice.UpdateTime = DateTime.Now;
                        await DbContext.UpdateAsync(notice);
                    }
                }
                else
                {
                    //执行新增操作
                    var notice = new SalesNotice
                    {
                        Type = dto.Type,
                        TypeName = dto.TypeName,
                        Title = dto.Title,
                        Content = dto.Content,
                        CreatorId = _CurrentUser.UserID!.Value,
                        CreatorName = _CurrentUser.NickName,
                        CreateTime = DateTime.Now,
                        UpdateTime = DateTime.Now
                    };
                    // State is not set here, so a new notice takes the entity's default State.
                    await DbContext.InsertAsync(notice);

                }

                // Commit comes before the return so that the success message is only given once
                // both writes are stored.
                DbContext.Session.CommitTransaction();
                return "保存成功";
            }
            catch (Exception)
            {
                // Every exception ends here, including the "公告不存在" warning, and is replaced by the
                // generic save-failed warning after rollback.
                DbContext.Session.RollbackTransaction();
                throw new Warning("保存失败，请稍后重试");
            }
            finally
            {
                // The session is disposed on every path, whether after commit or after rollback.
                DbContext.Session.Dispose();
            }
        }


        /// <summary>
        /// 获取公告日志信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<PageResult<SalesNoticeLog>> GetNoticeLog(GetNoticeLogPageList query)
        {
            // A NoticeId of zero or below is rejected before any query runs.
            if (query.NoticeId <= 0)
                throw new Warning("公告ID不能为空");

            //获取默认的查询条件
            var ql = base.DbContext.Query<SalesNoticeLog>().Where(x => x.NoticeId == query.NoticeId);

            // Each optional filter adds another AND condition to the query built above.
            if (query.CreatorId.HasValue)
                ql = ql.Where(x => x.CreatorId == query.CreatorId.Value);

            // Both time bounds are inclusive, so a log created exactly at StartTime or EndTime is
            // returned.
            if (query.StartTime.HasValue)
                ql = ql.Where(x => x.CreateTime >= query.StartTime.Value);

            if (query.EndTime.HasValue)
                ql = ql.Where(x => x.CreateTime <= query.EndTime.Value);

            // Sorting runs before paging, so page 1 holds the newest log rows; page index and size
            // come from the query object.
            var list = await ql.OrderByDesc(x => x.CreateTime).ToPageListAsync(query);

            var result = new PageResult<SalesNoticeLog>();
            list.MapTo(result);

            return result;
        }


        /// <summary>
        /// 获取公告分页数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public async Task<PageResult<SalesNotice>> GetNoticePageList(GetNoticePageList query)
        {
            //获取默认的查询条件
            var ql = base.DbContext.Query<SalesNotice>().Where(x => x.State != 2);

            // Title and TypeName use substring matching, so "促销" also matches "年中促销活动".
            if (!query.Title.IsEmpty())
                ql = ql.Where(x => x.Title.Contains(query.Title));

            if (!query.TypeName.IsEmpty())
                ql = ql.Where(x => x.TypeName.Contains(query.TypeName));

            if (query.CreatorId.HasValue)
                ql = ql.Where(x => x.CreatorId == query.CreatorId.Value);

            if (query.StartTime.HasValue)
                ql = ql.Where(x => x.CreateTime >= query.StartTime.Value);

            if (query.EndTime.HasValue)
                ql = ql.Where(x => x.CreateTime <= query.EndTime.Value);

            // Removed notices were already excluded by the base filter, so the page count covers
            // only live notices.
            var list = await ql.OrderByDesc(x => x.CreateTime).ToPageListAsync(query);

            var result = new PageResult<SalesNotice>();
            list.MapTo(result);

            return result;
        }


        /// <summary>
        /// 删除公告信息
        /// </summary>
        /// <param name="id">公告ID</param>
        /// <returns></returns>
        public async Task<string> DeleteNotice(int id)
        {

            // A notice already in State 2 counts as missing, so deleting it twice gives "公告不存在".
            var notice = await DbContext.Query<SalesNotice>().FirstOrDefaultAsync(x => x.Id == id && x.State != 2) ?? throw new Warning("公告不存在");

            // This is a soft delete: the row and its logs stay, and only the page list stops
            // showing it.
            notice.State = 2;//删除
            await DbContext.UpdateAsync(notice);

            return "删除成功";
        }

    }
}
