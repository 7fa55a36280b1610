/*
 * Keeps one price multiplier per Channel. It lists records filtered by Channel substring, newest
 * first, and fetches or deletes them by ID. One save method does both create and update. The id
 * argument, not the DTO, chooses between them. Channel uniqueness is checked by a query before
 * each write. A missing or empty id raises Warning in fetch and delete.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain;

public class PriceCoefficientService : AppServiceBase<PriceCoefficient>
{
    /// <summary>
    /// 分页
    /// </summary>
    /// <param name="query"></param>
    /// <returns></returns>
    public PageResult<PriceCoefficient> GetPageList(PriceCoefficientQeury query)
    {
        IQuery<PriceCoefficient> q = this.DbContext.Query<PriceCoefficient>();
        if (!query.Channel.IsEmpty())
        {
            q = q.Where(a => a.Channel.Contains(query.Channel));
        }
        q = q.OrderByDesc(a => a.CreateTime);

        var page = q.ToPageList(query);

        var result = new PageResult<PriceCoefficient>();

        page.MapTo(result);

        return result;
    }


    /// <summary>
    /// 获取系数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    /// <exception cref="Warning"></exception>
    public PriceCoefficient GetPriceCoefficient(Guid? id)
    {
        // A null id or one that converts to Guid.Empty is rejected before querying.
        if (id.ToGuid() == Guid.Empty) throw new Warning("未获取到记录ID");

        var model = this.DbContext.Query<PriceCoefficient>().FirstOrDefault(a => a.ID == id);

        if (model == null) throw new Warning("未查询到记录");

        return model;
    }


    /// <summary>
    /// 保存系数
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public Guid? SavePriceCoefficient(Guid? id, PriceCoefficientDto model)
    {
        PriceCoefficient data = null;

        // Stays NoChage on the create path, and that value later routes the record to Insert.
        SQLAction action = SQLAction.NoChage;

        if (id.ToGuid() != Guid.Empty)
        {
            data = DbContext.Query<PriceCoefficient>().FirstOrDefault(p => p.ID == id);

            if (data == null) throw new Warning("未查询到当前记录");

            // Leaves out the record itself, so resaving it with its own Channel passes while
            // taking another record's Channel fails.
            var sData = DbContext.Query<PriceCoefficient>().FirstOrDefault(s => s.ID != id && s.Channel == model.Channel);

            if (sData != null)
                throw new Warning("当前渠道已存在,请重新输入");

            // Tracking starts before the DTO is mapped onto data, so the later Update can compare
            // against the loaded values.
            this.DbContext.TrackEntity(data);

            action = SQLAction.Update;
        }
        else
        {
            var sData = DbContext.Query<PriceCoefficient>().FirstOrDefault(s => s.Channel == model.Channel);

            if (sData != null)
                throw new Warning("当前渠道已存在,请重新输入");

            // The ID and CreateTime are set here for new records only, so an edit keeps its
            // original creation time.
            data = new PriceCoefficient();
            data.ID = Guid.NewGuid();
            data.CreateTime = DateTime.Now;
        }


        model.MapTo(data);

        if (action == SQLAction.NoChage)
        {
            // Keeps the entity returned by Insert, whose ID is returned below.
            data = this.DbContext.Insert(data);
        }
        else
        {
            this.DbContext.Update(data);
        }

        // Returns the new record's generated ID or the edited record's existing one.
        return data.ID;
    }


    /// <summary>
    /// 删除系数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    /// <exception cref="Warning"></exception>
    public string DeletePriceCoefficient(Guid? id)
    {
        if (id.ToGuid() == Guid.Empty) throw new Warning("未获取要删除的记录ID");

        // Returns the success text even when no record has this ID.
        this.DbContext.Delete<PriceCoefficient>(a => a.ID == id);

        return "删除成功";
    }
}
