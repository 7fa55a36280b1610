/*
 * Marks the selected purchase quote lines as quoted by the buyer. It first checks the lines, then
 * copies each line's quote, or its no-stock result, onto the matching BOM detail. After that it
 * recounts quote and no-stock totals on each parent purchase quote and its BOM master. All reads
 * happen before the transaction opens, and every write runs inside it; any exception rolls back
 * and is rethrown as a Warning. Each processed line's state is changed in memory first, so the
 * completeness check can read it, and a final bulk update then saves that state together with
 * buyer and time.
 */
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 采购管理 服务
    /// </summary>
    public partial class ProcureService : AppServiceBase, IProcureService
    {
        /// <summary>
        /// Takes quote line ids and returns a fixed success message, reporting failures as Warning.
        /// Only lines in ids are processed; sibling lines of the same parent quotes are loaded only
        /// for counting and parent state.
        /// </summary>
        public async Task<string> Quote(List<Guid?> ids)
        {
            if (ids.Count == 0)
                throw new Warning("报价单Id不能为空");
            List<PurchaseQuoteBom> quoteBoms = await DbContext.Query<PurchaseQuoteBom>().Where(x=> ids.Contains(x.Id))
                .ToListAsync() ?? throw new Warning("采购报价不存在");
            if (quoteBoms.Count == 0)
                throw new Warning("采购报价不存在");
            // One voided or cancelled line rejects the whole request before anything is written,
            // naming the first such part number.
            var item= quoteBoms.FirstOrDefault(x => x.State == PurchaseQuoteBomStateEnum.作废.ToInt() || x.State == PurchaseQuoteBomStateEnum.Cancelled.ToInt());
            if (item != null)
            {
                throw new Warning($"型号:[{item.BomPartNo}]已作废或取消，不能报价");
            }
            //有库存 但是型号 数量 估价金额有一个没填写的话 不允许报价
            var sql = quoteBoms.FirstOrDefault(x => !x.IsNoStock && (x.QuotePartNo.IsEmpty() || x.QuoteQty <= 0 || (x.QuotePriceCNY == 0 && x.QuotePriceUSD == 0)));
            if (sql != null)
            {
                throw new Warning($"型号:[{sql.BomPartNo}]未填写完整信息，请检查后再报价");
            }
            try
            {
                // Every later loop and count is per parent quote, and each parent here has at
                // least one selected line, so items[0] below exists.
                List<Guid> purchaseQuoteIds = quoteBoms.Select(x => x.PurchaseQuoteId).Distinct().ToList();
                // All lines of those parents, selected or not, because no-stock counts and the
                // parent's quoted state depend on the whole quote.
                List<PurchaseQuoteBom> purchaseQuoteBoms = await DbContext.Query<PurchaseQuoteBom>()
                    .Where(x => purchaseQuoteIds.Contains(x.PurchaseQuoteId)).ToListAsync();
                List<Guid> bomIds = purchaseQuoteBoms.Select(x => x.BomId).Distinct().ToList();
                List<BomDetail> bomDetails = await DbContext.Query<BomDetail>().Where(x => bomIds.Contains(x.BDID.Value))
                    .ToListAsync();
                DbContext.Session.BeginTransaction();
                // One timestamp is shared by the detail's QuoteTime and the lines' UpdateTime and
                // QuoteTime, so all writes of this call match.
                DateTime dateTime = DateTime.Now;
                List<Guid?> quoteBomIds = new();
                foreach (Guid purchaseQuoteId in purchaseQuoteIds)
                {
                    // 这份RFQ所有的数据
                    var pQuoteBoms =
                        purchaseQuoteBoms.Where(x => x.PurchaseQuoteId == purchaseQuoteId).ToList();
                    // 未报价数量
                    int m = 0;
                    // These are the same objects held in pQuoteBoms, so state changes made below
                    // are seen when the parent's completeness is checked.
                    var items = purchaseQuoteBoms.Where(x => x.PurchaseQuoteId == purchaseQuoteId && ids.Contains(x.Id)).ToList();
                    foreach (PurchaseQuoteBom quoteBom in items)
                    {
                        var bdItem = bomDetails.FirstOrDefault(x => x.BDID == quoteBom.BomId);
                        // 该型号在RFQ中已报价且无库存状态未变化，则跳过
                        // ↑注： 在RFQ中已报价 是指 “状态” >1
                        bool noStock = bdItem.NoStock.ToBooleanHasNull();
                        // The negated clause is true only when the line's IsNoStock equals the
                        // detail's NoStock. For example, a line quoted earlier with stock and now
                        // marked no-stock is written again, but it does not add to m.
                        if (quoteBom.State > PurchaseQuoteBomStateEnum.采购未报价.ToInt()
                            && !((!quoteBom.IsNoStock && noStock) || (quoteBom.IsNoStock && !noStock)))
                        {
                            continue;
                        }
                        // 该型号在RFQ中还未报价，则数量+1
                        if (quoteBom.State <= PurchaseQuoteBomStateEnum.采购未报价.ToInt())
                        {
                            m++;
                        }
                        // 更改此次询价中，型号的询价状态
                        bdItem.InquireStatus = "已确认";
                        // 询价无库存
                        bdItem.NoStock = quoteBom.IsNoStock;
                        bdItem.QuoteTime = dateTime;
                        // Set in memory so the completeness check after the loop counts this line
                        // as quoted.
                        quoteBom.State = PurchaseQuoteBomStateEnum.采购已报价.ToInt();
                        // 保存询价信息
                        if (!quoteBom.IsNoStock)
                        {
                            bdItem.QuotePartNo = quoteBom.QuotePartNo;
                            bdItem.QuoteMFG = quoteBom.QuoteMFG;
                            bdItem.QuoteDateCode = quoteBom.QuoteDateCode;
                            bdItem.QuotePackage = quoteBom.QuotePackage;
                            bdItem.LeadTime = quoteBom.QuoteLeadTime;
                            bdItem.QuoteQty = quoteBom.QuoteQty;
                            bdItem.PQuoteUSDPrice = quoteBom.QuotePriceUSD;
                            bdItem.PQuoteCNYPrice = quoteBom.QuotePriceCNY;
                            // Any Currency other than "USD", null included, takes the CNY price.
                            bdItem.PQuotePrice = quoteBom.Currency == "USD" ? quoteBom.QuotePriceUSD : quoteBom.QuotePriceCNY;
                            bdItem.PRemark = quoteBom.Remark;
                            bdItem.NoStock = false;
                        }
                        else
                        {
                            // A no-stock answer clears the earlier quoted values but still carries
                            // the remark.
                            bdItem.QuotePartNo = string.Empty;
                            bdItem.QuoteMFG = string.Empty;
                            bdItem.QuoteDateCode = string.Empty;
                            bdItem.QuotePackage = string.Empty;
                            bdItem.LeadTime = string.Empty;
                            bdItem.QuoteQty = 0;
                            bdItem.PQuoteUSDPrice = 0;
                            bdItem.PQuoteCNYPrice = 0;
                            bdItem.PQuotePrice = 0;
                            bdItem.PRemark = quoteBom.Remark;
                            bdItem.NoStock = true;
                        }
                        // Only processed lines are collected, so skipped lines keep their buyer
                        // and times.
                        quoteBomIds.Add(quoteBom.Id);
                        await DbContext.UpdateAsync(bdItem);
                    }
                    // 无库存数量
                    int noStockCount = pQuoteBoms.Where(x => x.IsNoStock).ToList().Count;
                    // InquireCount grows only by newly quoted lines, while NoStockCount is
                    // overwritten with the count over all lines of this parent.
                    await DbContext.UpdateAsync<BomMaster>(x => x.BMID == items[0].RFQId, x => new BomMaster()
                    {
                        InquireCount = x.InquireCount + m,
                        NoStockCount = noStockCount
                    });
                    // 判断RFQ是否全部报价
                    var resultA = pQuoteBoms
                        .Where(x => (x.State == PurchaseQuoteBomStateEnum.待报价.ToInt() || x.State == PurchaseQuoteBomStateEnum.采购未报价.ToInt())
                        && x.State != PurchaseQuoteBomStateEnum.作废.ToInt() 
                        && x.State != PurchaseQuoteBomStateEnum.Cancelled.ToInt()
                        ).ToList();
                    // 统计 单购未报价数量
                    var purchaseQuoteState = resultA.Count == 0
                        ? PurchaseQuoteStateEnum.Quoted.ToInt()
                        : PurchaseQuoteStateEnum.部分报价.ToInt();
                    // The parent becomes Quoted when none of its lines is still 待报价 or 采购未报价,
                    // otherwise 部分报价; QuoteCount grows by the same m.
                    await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuoteId, x => new PurchaseQuote()
                    {
                        QuoteCount = x.QuoteCount + m,
                        NoStockCount = noStockCount,
                        State = purchaseQuoteState
                    });
                }
                // 更新报价单状态
                Guid buyerId = _CurrentUser.UserID.Value;
                // Saves the in-memory state for processed lines and stamps the current user as
                // buyer.
                await DbContext.UpdateAsync<PurchaseQuoteBom>(x => quoteBomIds.Contains(x.Id), x => new PurchaseQuoteBom()
                {
                    State = PurchaseQuoteBomStateEnum.采购已报价.ToInt(),
                    BuyerId = buyerId,
                    UpdateTime = dateTime,
                    QuoteTime = dateTime
                });
                DbContext.Session.CommitTransaction();
                return "报价成功";
            }
            catch (Exception ex)
            {
                // Warnings thrown by the checks before the try never reach this rollback; failures
                // here keep the original message after the prefix.
                DbContext.Session.RollbackTransaction();
                throw new Warning("报价失败：" + ex.Message);
            }
            finally
            {
                // The session is disposed on success and failure alike.
                DbContext.Session.Dispose();
            }
        }
    }
}
