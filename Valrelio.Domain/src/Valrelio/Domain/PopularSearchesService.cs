/*
 * Stores popular part searches keyed by ProductID. Adding inserts only entries whose ProductID is
 * not stored yet; listing filters PartNo and MFG by substring and pages newest first; removal
 * deletes by ProductID. Each method runs its own queries on the DbContext, so no call order is
 * needed.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain;

public class PopularSearchesService : AppServiceBase<PopularSearches>, IPopularSearchesService
{
    /// <summary>
    /// 添加热门搜索
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public string AddPopularSearches(List<PopularSearchIDto> list)
    {
        var productIDs = list.Select(a => a.ProductID).ToList();

        // Looks up which of the requested ProductIDs already have rows, in one query.
        var existsIDs = DbContext.Query<PopularSearches>().Where(a => productIDs.Contains(a.ProductID)).Select(a => a.ProductID).ToList();

        // Skips stored ProductIDs and keeps only the first entry for a ProductID given more than
        // once in the input.
        var data = list.Where(a => !existsIDs.Contains(a.ProductID)).GroupBy(a => a.ProductID).Select(g => g.First());

        // When every entry already exists, nothing is written and the same success text is still
        // returned.
        if (!data.IsListEmpty())
        {
            var newData = data.MapTo(new List<PopularSearches>());

            DbContext.InsertRange(newData);
        }

        return "添加成功";
    }

    /// <summary>
    /// 获取热门搜索分页列表
    /// </summary>
    /// <param name="query"></param>
    /// <returns></returns>
    public PageResult<PopularSearches> GetPopularSearchesPageList(PopularSearchesQuery query)
    {
        var q = DbContext.Query<PopularSearches>();

        if (!query.PartNo.IsEmpty())
        {
            q = q.Where(a => a.PartNo.Contains(query.PartNo));
        }

        if (!query.MFG.IsEmpty())
        {
            q = q.Where(a => a.MFG.Contains(query.MFG));
        }

        var page = q.OrderByDesc(a => a.CreateTime).ToPageList(query);

        var res = new PageResult<PopularSearches>();

        page.MapTo(res);

        return res;
    }

    public string DelPopularSearches(int?[] ids)
    {
        if (ids.IsListEmpty()) throw new Warning("请勾选需要移除的型号");

        // Matches on ProductID rather than a row key; ids with no row are skipped without error.
        DbContext.Delete<PopularSearches>(a => ids.Contains(a.ProductID));

        return "移除成功";
    }
}
