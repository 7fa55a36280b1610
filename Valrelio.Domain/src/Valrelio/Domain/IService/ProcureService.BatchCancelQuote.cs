/*
 * Cancels selected line items of one purchase quote. It loads the quote and its items, checks each
 * requested item id and marks it cancelled in memory. Then, in one session transaction, it
 * recalculates the quote state from per-state item counts, writes the quote, the cancelled items
 * and the linked BomDetail rows, and commits. A failure inside the transaction rolls back and is
 * rethrown as a Warning.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Valrelio.Entity;
using Valrelio.Entity;
using Chloe;
using Microsoft.Extensions.Configuration;
using TALVARIO.Log;
using TALVARIO.Util;
using Chloe.Extension;

#endregion

namespace Valrelio.Domain.IService {
  public partial class ProcureService : AppServiceBase, IProcureService {
    /// <summary>
    /// 批量取消报价
    /// </summary>
    public async Task<string> BatchCancelQuote(CancelPurchaseQuoteDto dto) {
      if (dto.PurchaseQuoteId == Guid.Empty) {
        throw new Warning("采购报价单Id不能为空");
      }
      //获取对应的报价单
      var quote = await DbContext.Query<PurchaseQuote>().FirstOrDefaultAsync(x => x.Id == dto.PurchaseQuoteId) ?? throw new Warning("采购报价单不存在");
      //获取报价单对应明细
      var quoteBoms =await DbContext.Query<PurchaseQuoteBom>().Where(x => x.PurchaseQuoteId == dto.PurchaseQuoteId).ToListAsync();
      List<PurchaseQuoteBom> cancelBoms=new List<PurchaseQuoteBom>();
      // Each requested id must belong to this quote and must not be in the 确认 state, otherwise the
      // whole batch is rejected before anything is written.
      foreach (var item in dto.PurchaseQuoteBomIds) {
        var quoteBom = quoteBoms.FirstOrDefault(x=>x.Id== item)?? throw new Warning("采购报价单明细不存在");
        if (quoteBom.State == PurchaseQuoteBomStateEnum.确认.ToInt()) {
          throw new Warning("已确的不允许取消");
        }
        // quoteBoms holds these same objects, so the counts below already see these items as 取消报价.
        quoteBom.State= PurchaseQuoteBomStateEnum.取消报价.ToInt();
        if (!dto.Remark.IsEmpty()) {
          quoteBom.Remark = "采购取消报价";
        }
        cancelBoms.Add(quoteBom);

      }
     
      //开启事务
      DbContext.Session.BeginTransaction();
      // For example, 4 items with 1 报价通知, 1 just set to 取消报价 and 2 供应商报价 give unQuote 2,
      // quoteCount 2, 确认 count 0 and totalCount 4.
      try {
        //重新判断报价单状态
          //分组 计算数量
        var groupInfo = quoteBoms.GroupBy(x => x.State).ToDictionary(g => g.Key, g => g.Count());
        //总数量 
        var totalCount = quoteBoms.Count;
        //未报价数
        var unQuote = groupInfo.GetValueOrDefault(PurchaseQuoteBomStateEnum.报价通知.ToInt(), 0)
                     + groupInfo.GetValueOrDefault(PurchaseQuoteBomStateEnum.取消报价.ToInt(), 0);
        //已报价数
        var quoteCount = groupInfo.GetValueOrDefault(PurchaseQuoteBomStateEnum.供应商报价.ToInt(),0)
                    + groupInfo.GetValueOrDefault(PurchaseQuoteBomStateEnum.代采购报价.ToInt(), 0);
        //已确认数
        var canceledCount = groupInfo.GetValueOrDefault(PurchaseQuoteBomStateEnum.确认.ToInt(), 0);
        //重新判断当前报价单
        var quoteState =DetermineQuoteState(totalCount, unQuote, quoteCount, canceledCount);
        // The quote's Remark is overwritten with dto.Remark as given.
        await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == quote.Id, x => new PurchaseQuote {
          State = quoteState,
          Remark = dto.Remark,
        });
        // BomDetail rows whose BDID matches a cancelled item's BomId get InquireStatus set to 已取消.
        var cancelIds = cancelBoms.Select(x => x.Id).ToList();
        await DbContext.UpdateAsync<PurchaseQuoteBom>(x => cancelIds.Contains(x.Id), x => new PurchaseQuoteBom {
          State = PurchaseQuoteBomStateEnum.取消报价.ToInt(),
          UpdateTime = DateTime.Now
        });
        //找对应的报价单
        var cancelBomIds=cancelBoms.Select(x=>x.BomId).ToList();
        //修改询价单
        await DbContext.UpdateAsync<BomDetail>(x => cancelBomIds.Contains(x.BDID.Value), x => new BomDetail {
          InquireStatus="已取消"
        }) ;
        //一齐提交事务
        DbContext.Session.CommitTransaction();
        return "取消成功";
      }
        catch (Exception e ) {
        // Rolling back undoes all three updates, and only the original exception's message is kept
        // in the Warning.
        DbContext.Session.RollbackTransaction();
        throw new Warning("取消失败："+e.Message);
      }
     finally {
             DbContext.Session.Dispose();
      }


    }
  }
  
}
