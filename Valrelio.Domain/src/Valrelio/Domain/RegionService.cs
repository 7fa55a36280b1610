/*
 * Maintains the region (country) table: a filtered page of regions, lookup by ID, insert-or-update
 * from an input DTO, and delete by ID. SaveRegion validates the four required names and codes
 * first. A positive id means the stored row is loaded, tracked and updated; otherwise a new row is
 * inserted.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;

namespace Valrelio.Domain
{
    /// <summary>
    /// 国家服务类
    /// </summary>
    public class RegionService : AppServiceBase<Region>, IRegionService
    {
        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<Region> GetPageList(RegionQuery query)
        {
            var sql = DbContext.Query<Region>();
            if(!query.NameCN.IsEmpty())
            {
                // Both filters match substrings.
                sql = sql.Where(a => a.NameCN.Contains(query.NameCN));
            }
            if (!query.Continent.IsEmpty())
            {
                sql = sql.Where(a => a.Continent.Contains(query.Continent));
            }
            // Results are ordered by English name, Z to A.
            sql = sql.OrderByDesc(a => a.NameEN);
            var pageList = sql.ToPageList(query);
            var result = new PageResult<Region>();
            pageList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取国家实体
        /// </summary>
        /// <param name="id">国家ID</param>
        /// <returns></returns>
        public Region GetRegion(int id)
        {
            // IDs of zero or below are rejected, but an unknown positive ID returns null rather
            // than throwing.
            if (id.ToInt32() <= 0)
            {
                throw new Warning("未获取到国家ID");
            }

            var model = DbContext.Query<Region>().FirstOrDefault(a=>a.RegionID==id);

            return model;
        }

        public int? SaveRegion(int? id,RegionInputDto model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }
            if(string.IsNullOrEmpty(model.NameCN))
            {
                throw new Warning("请填写国家中文名");
            }
            if (string.IsNullOrEmpty(model.NameEN))
            {
                throw new Warning("请填写国家英文名");
            }
            if (string.IsNullOrEmpty(model.RegionValue))
            {
                throw new Warning("请填写国家三字码");
            }
            if (string.IsNullOrEmpty(model.TwoCode))
            {
                throw new Warning("请填写国家二字码");
            }
            Region m = null;
            SQLAction action = default;
            // Only a positive id is treated as an edit. An existing row that cannot be found
            // raises a warning instead of being inserted.
            if(id.ToInt32()>0)
            {
                m = DbContext.Query<Region>().FirstOrDefault(p => p.RegionID == id);
                if (m== null)
                {
                    throw new Warning("未查询到当前记录");
                }
                // The loaded entity is tracked before the input is mapped onto it, and mapping
                // copies the DTO fields over the row.
                DbContext.TrackEntity(m);
                action = SQLAction.Update;
            }
            else
            {
                m = new Region();
            }

            model.MapTo(m);

            if(action== SQLAction.Insert)
            {
                // m is replaced by what Insert returns, so RegionID read below comes from that
                // returned object.
                m = DbContext.Insert(m);
            }
            else
            {
                DbContext.Update(m);
            }


            return m.RegionID;
        }

        /// <summary>
        /// 删除国家
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string  DelRegion(int id)
        {
            // Rows are deleted by ID, and the same success text is returned even when nothing
            // matched.
            DbContext.Delete<Region>(a => a.RegionID == id);

            return "删除成功";
        }
    }
}
