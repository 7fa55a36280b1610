/*
 * Maintains SEO keyword records keyed by an integer KID. It supports paged search by substring on
 * the primary and secondary keyword, lookup by ID, validated insert or update, and single or batch
 * delete. Saving copies every property from the input onto the stored entity through
 * EntityHandler.CopyObjToObj.
 */
using Valrelio.Entity;
using Microsoft.AspNetCore.Mvc;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Linq;

namespace Valrelio.Domain
{
    /// <summary>
    /// SEO关键词服务类
    /// </summary>
    public class SEOkeywordService : AppServiceBase<SEOkeyword>, ISEOkeywordService
    {
        /// <summary>
        /// When both keywords are given, the two substring filters combine with AND. Results are
        /// sorted newest first and then paged by query.
        /// </summary>
        public PageResult<SEOkeyword> GetSEOkeywordList([FromQuery] SEOkeywordQuery query)
        {
            var sql = DbContext.Query<SEOkeyword>();
            if (!string.IsNullOrEmpty(query.PKeyword))
            {
                sql = sql.Where(a => a.PKeyword.Contains(query.PKeyword));
            }
            if (!string.IsNullOrEmpty(query.SKeyword))
            {
                sql = sql.Where(a => a.SKeyword.Contains(query.SKeyword));
            }
            sql = sql.OrderByDesc(a => a.CreateTime);
            var list = sql.ToPageList(query);
            return list.MapTo<PageResult<SEOkeyword>>();
        }

        public SEOkeyword GetSEOkeyword(int id)
        {
            // IDs of zero or below are rejected before any query runs.
            if (id.ToInt32() <= 0)
            {
                throw new Warning("未获取到要查看的详情ID");
            }
            var model = DbContext.Query<SEOkeyword>().FirstOrDefault(a => a.KID == id);
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            return model;
        }

        /// <summary>
        /// Requires a link URL and at least one of the two keywords. A positive KID updates that
        /// row (throwing if it is missing); any other value inserts a new one.
        /// </summary>
        public int? SaveSEOkeyword(SEOkeyword model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            if (string.IsNullOrEmpty(model.LinkUrl))
            {
                throw new Warning("请填写链接网址");
            }
            if (string.IsNullOrEmpty(model.PKeyword) && string.IsNullOrEmpty(model.SKeyword))
            {
                throw new Warning("请填写关键字");
            }
            SEOkeyword entity = null;
            SQLAction action = SQLAction.Insert;
            if (model.KID > 0)
            {
                entity = DbContext.Query<SEOkeyword>().FirstOrDefault(p => p.KID == model.KID);
                if (entity == null)
                    throw new Warning("未查询到当前记录");

                action = SQLAction.Update;
            }
            else
            {
                entity = new SEOkeyword();
            }
            EntityHandler.CopyObjToObj(model, entity);
            // CreateTime falls back to the current time only when it is still null after the copy.
            entity.CreateTime = entity.CreateTime ?? System.DateTime.Now;
            if (action == SQLAction.Insert)
                DbContext.Insert(entity);
            else
                DbContext.Update(entity);

            return entity.KID;
        }

        public string DeleteSEOkeyword(int id)
        {
            // There is no validation or existence check, so any ID returns the success text.
            DbContext.Delete<SEOkeyword>(a => a.KID == id);
            return "删除成功";
        }

        public string BatchDeleteSEOkeyword(int[] ids)
        {
            // An empty ID array is rejected. Otherwise every matching row is removed in one Delete
            // through the Contains filter.
            if (ids.IsListEmpty())
            {
                throw new Warning("未获取要删除的记录ID");
            }
            DbContext.Delete<SEOkeyword>(a => ids.Contains(a.KID));
            return "删除成功";
        }
    }
}
