/*
 * Provides paging, lookup, saving and deleting of release log rows through DbContext. Both list
 * methods apply the same title and author substring filters, sort by CreateTime descending and
 * page with the query's settings. GetNewReleaseLog also keeps only rows whose IsEnabled is true.
 * SaveReleaseLog chooses insert or update from whether the model's VersionID is empty, and it
 * returns the id the row is stored under. A failed check is reported by throwing Warning.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Linq.Expressions;

namespace Valrelio.Domain
{
    public class ReleaseLogService : AppServiceBase<ReleaseLog>, IReleaseLogService
    {
        /// <summary>
        /// 分页获取发布日志
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ReleaseLog> GetReleaseLogList(ReleaseLogQuery query)
        {
            // A filter is added only when its text is non-empty, so an empty query returns every
            // row, paged.
            var q = DbContext.Query<ReleaseLog>();
            if (!string.IsNullOrEmpty(query.Title))
            {
                q = q.Where(a => a.Title.Contains(query.Title));
            }
            if (!string.IsNullOrEmpty(query.Author))
            {
                q = q.Where(a => a.Author.Contains(query.Author));
            }
            // The sort runs before ToPageList, so the first page holds the rows with the latest
            // CreateTime values.
            q = q.OrderByDesc(a => a.CreateTime);
            var pl = q.ToPageList(query);
            PageResult<ReleaseLog> page = new();
            pl.MapTo(page);
            return page;
        }

        /// <summary>
        /// 根据版本ID获取发布日志
        /// </summary>
        /// <param name="Versionid"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public ReleaseLog GetReleaseLog(Guid? Versionid)
        {
            // An id that converts to Guid.Empty is refused before any query is run.
            if (Versionid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            ReleaseLog? rl = DbContext.Query<ReleaseLog>().FirstOrDefault(a => a.VersionID == Versionid);
            // A missing row raises a Warning, so callers never receive null from this method.
            if (rl is null)
            {
                throw new Warning("未查询到记录");
            }
            return rl; 
        }

        /// <summary>
        /// 保存Releaselog对象
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public Guid? SaveReleaseLog(ReleaseLog model)
        {
            if (model is null)
            {
                throw new Warning("没有需要保存的对象");
            }
            if (string.IsNullOrEmpty(model.Title))
            {
                throw new Warning("请填写标题");
            }
            if (string.IsNullOrEmpty(model.Author))
            {
                throw new Warning("请填写作者");
            }
            if (string.IsNullOrEmpty(model.Content))
            {
                throw new Warning("请填写内容");
            }
            ReleaseLog? entity = null;
            var sqlAction = SQLAction.Insert;
            // A non-empty VersionID means an edit. The stored row must exist, and if it does not,
            // a Warning is thrown rather than falling back to an insert.
            if (model.VersionID.ToGuid()!=Guid.Empty)
            {
                entity = DbContext.Query<ReleaseLog>().FirstOrDefault(p => p.VersionID == model.VersionID);
                if (entity is null)
                {
                    throw new Warning("未查询到当前记录");
                }
                sqlAction = SQLAction.Update;
            }
            else
            {
                // For a new row, any stored row whose UpdateTime equals the model's UpdateTime
                // blocks the insert.
                var data = DbContext.Query<ReleaseLog>().FirstOrDefault(p => p.UpdateTime == model.UpdateTime);
                if (data is not null)
                {
                    throw new Warning("当前日期的发布日志已存在");
                }
                entity = new ReleaseLog();
                entity.VersionID = Guid.NewGuid();
            }
            // The model's values are copied onto the loaded or new entity. CreateTime keeps
            // whatever value it then has and takes the current local time only when it is null.
            model.CopyObjToObj(entity);
            entity.CreateTime = entity.CreateTime ?? DateTime.Now;
            if (sqlAction == SQLAction.Insert)
            {
                // A fresh Guid is set after the copy, so the inserted row and the returned id do
                // not carry the model's empty VersionID.
                entity.VersionID = Guid.NewGuid();
                DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }
            return entity.VersionID; 
        }

        /// <summary>
        /// 删除发布日志记录
        /// </summary>
        /// <param name="Versionid"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string DeleteReleaseLog(Guid? Versionid)
        {
            if (Versionid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // Every row matching the id is deleted in one call. The success text is returned
            // whether or not any row matched.
            DbContext.Delete<ReleaseLog>(a => a.VersionID == Versionid);
            return "删除成功";
        }

        /// <summary>
        /// 获取最新版本发布
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ReleaseLog> GetNewReleaseLog(ReleaseLogQuery query)
        {
            // This uses the same filtering, ordering and paging as GetReleaseLogList but is
            // limited to rows whose IsEnabled is true.
            var q = DbContext.Query<ReleaseLog>().Where(a => a.IsEnabled == true);
            if (!string.IsNullOrEmpty(query.Title))
            {
                q = q.Where(a => a.Title.Contains(query.Title));
            }
            if (!string.IsNullOrEmpty(query.Author))
            {
                q = q.Where(a => a.Author.Contains(query.Author));
            }
            q = q.OrderByDesc(a => a.CreateTime);
            var pl = q.ToPageList(query);
            PageResult<ReleaseLog> page = new();
            pl.MapTo(page);
            return page;
        }
    }
}
