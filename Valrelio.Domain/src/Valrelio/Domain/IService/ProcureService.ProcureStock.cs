/*
 * Distributes submitted purchase quotes and inquiries among procure managers, exports chosen
 * purchase quotes as an Excel stream, and begins stock preparation for a sales order. Assignment
 * keeps one per-manager counter across both the quote pass and the inquiry pass, so the inquiry
 * pass carries on the same balance. Export turns each qualifying BOM line into one row model under
 * a running index and hands the whole set to CreateExcelFile. Stock preparation checks the sales
 * order's state and loads its lines, company and the current admin user before walking the lines.
 */
using Valrelio.Entity;
using Valrelio.Util;
using TALVARIO.DB;
using TALVARIO.Util;
using static Valrelio.Domain.IService.PayPalService;

namespace Valrelio.Domain.IService;
public partial class ProcureService : AppServiceBase, IProcureService
{
    #region 查价经理分配
    /// <summary>
    /// 查价经理分配
    /// </summary>
    /// <returns></returns>
    public async Task<string> ProcureStockAssign()
    {
        // Both submitted quotes and submitted inquiries must exist; if either count is zero,
        // nothing is assigned and a Warning is raised.
        var quantity = await DbContext.Query<PurchaseQuote>().Where(p => p.State == (int)PurchaseQuoteStateEnum.Submit).CountAsync().ConfigureAwait(false);
        if (quantity <= 0)
        {
            throw new Warning("暂无分配订单");
        }

        quantity = await DbContext.Query<Inquiry>().Where(p => p.State == (int)InquiryStateEnum.Submit).CountAsync().ConfigureAwait(false);
        if (quantity <= 0)
        {
            throw new Warning("暂无分配订单");
        }

        // Managers are found through AdminPosition rows whose Position equals the procure manager
        // role, and an empty result stops the run.
        var userIds = await DbContext.Query<AdminPosition>().Where(p => p.Position == RoleNameConst.ProcureManager).Select(p => p.AdminUserId).ToListAsync().ConfigureAwait(false);
        if (userIds.Count <= 0)
        {
            throw new Warning("查价经理角色为空");
        }

        var users = await DbContext.Query<AdminUser>().Where(p => userIds.Contains(p.Id)).OrderBy(p => p.CreateTime).ToListAsync().ConfigureAwait(false);
        // Every manager starts at zero. The map serves as the running workload for both loops
        // below.
        var usersDict = users.ToDictionary(p => p.Id, p => 0);
        var quotes = await DbContext.Query<PurchaseQuote>().Where(p => p.State == (int)PurchaseQuoteStateEnum.Submit).OrderBy(p => p.CreateTime).ToListAsync().ConfigureAwait(false);
        if (quotes?.Count > 0)
        {
            foreach (var item in quotes)
            {
                // Picks the manager with the fewest items so far; OrderBy is stable, so ties go to
                // the first entry the dictionary enumerates. With managers A and B and three
                // quotes, the picks are A, B, A, leaving A=2 and B=1, so the first inquiry goes to
                // B.
                var userId = usersDict.OrderBy(p => p.Value).FirstOrDefault().Key;
                var user = users.First(p => p.Id == userId);
                item.ProcureManagerId = userId;
                item.ProcureManagerName = string.Concat(user.UserName.RemoveMailSuffix(), "(", user.NickName, ")");
                item.State = (int)PurchaseQuoteStateEnum.Assign;
                item.UpdateTime = DateTime.Now;
                // Counting each assignment here is what makes the next pick balanced; without it
                // every item would go to the same manager.
                usersDict[userId] += 1;
            }

            // All quotes are written in one batch after the loop.
            await DbContext.UpdateAsync(quotes).ConfigureAwait(false);
        }

        var inquires = await DbContext.Query<Inquiry>().Where(p => p.State == (int)InquiryStateEnum.Submit).OrderBy(p => p.CreateTime).ToListAsync().ConfigureAwait(false);
        if (inquires?.Count > 0)
        {
            foreach (var item in inquires)
            {
                // Same least-loaded pick as for quotes, continuing from the counts the quote pass
                // left.
                var userId = usersDict.OrderBy(p => p.Value).FirstOrDefault().Key;
                var user = users.First(p => p.Id == userId);
                item.ProcureManagerId = userId;
                item.ProcureManagerName = string.Concat(user.UserName.RemoveMailSuffix(), "(", user.NickName, ")");
                item.State = (int)InquiryStateEnum.Assign;
                item.UpdateTime = DateTime.Now;
                usersDict[userId] += 1;
            }

            await DbContext.UpdateAsync(inquires).ConfigureAwait(false);
        }

        return $"本次分配数量{quantity}个";
    }
    #endregion

    #region 导出查价单
    /// <summary>
    /// 导出查价单
    /// </summary>
    /// <param name="PurchaseQuoteIds"></param>
    /// <returns></returns>
    /// <exception cref="Warning"></exception>
    public async Task<MemoryStream> ExportPurchaseQuote(List<Guid> PurchaseQuoteIds)
    {
        // A null id list yields a null stream instead of an exception; an empty list falls through
        // to the "empty" Warning.
        if (PurchaseQuoteIds == null)
        {
            return null;
        }

        var quotes = await DbContext.Query<PurchaseQuote>().Where(x => PurchaseQuoteIds.Contains(x.Id)).OrderByDesc(x => x.CreateTime).ToListAsync() ?? throw new Warning("待查价单据为空");
        var excelDict = new Dictionary<int, PurchaseQuoteExcelModel>();
        quotes = quotes.Where(x => x.State != PurchaseQuoteStateEnum.Assign.ToInt() || !(x.State == PurchaseQuoteStateEnum.Quoted.ToInt())).ToList();
        if (quotes.Count == 0)
        {
            throw new Warning("待查价单据为空");
        }

        var users = await DbContext.Query<AdminUser>().ToListAsync();
        var index = 1;
        for (var i = 0; i < quotes.Count; i++)
        {
            var quote = quotes[i];
            var user = users.FirstOrDefault(x => x.Id == quote.SalesId);
            if (user != null)
            {
                quote.SalesName = string.Concat(user.UserName.RemoveMailSuffix(), "(", user.NickName, ")");
            }

            // Only BOM lines whose state is at most Quoted are loaded, in SortNo order. A quote
            // with none contributes no rows but still gets its sales name set.
            quote.PurchaseQuoteBoms = await DbContext.Query<PurchaseQuoteBom>().Where(x => x.PurchaseQuoteId == quote.Id && x.State <= PurchaseQuoteBomStateEnum.Quoted.ToInt()).OrderBy(x => x.SortNo).ToListAsync();
            if (quote.PurchaseQuoteBoms == null || quote.PurchaseQuoteBoms.Count == 0)
            {
                continue;
            }

            foreach (var bom in quote.PurchaseQuoteBoms)
            {
                // Quantities and prices of zero or less become empty cells instead of printing 0.
                var bomQty = bom.BomQty <= 0 ? string.Empty : bom.BomQty.ToInt32().ToString();
                var bomUnitPrice = bom.BomUnitPrice > 0 ? bom.BomUnitPrice.ToDecimal().ToString() : string.Empty;
                var quoteQty = bom.QuoteQty <= 0 ? string.Empty : bom.QuoteQty.ToInt32().ToString();
                var quotePriceUSD = bom.QuotePriceUSD > 0 ? bom.QuotePriceUSD.ToDecimal().ToString() : string.Empty;
                var quotePriceCNY = bom.QuotePriceCNY > 0 ? bom.QuotePriceCNY.ToDecimal().ToString() : string.Empty;
                var noStock = bom.IsNoStock ? "是" : string.Empty;
                // Both groups use the same column layout and end with the BOM id. Group A holds
                // the requested part data and leaves the CNY price and remark columns empty. Group
                // B holds the quoted values in those positions.
                var model = new PurchaseQuoteExcelModel
                {
                    DataGroupA = new string[] { index.ToString(), quote.No, noStock, bom.BomPartNo, bom.BomMFG, bom.BomPackage, bom.BomDateCode, bom.BomLeadTime, bomQty, bomUnitPrice, string.Empty, string.Empty, quote.Country, quote.Currency, quote.SalesName, bom.Id.ToString() },
                    DataGroupB = new string[] { index.ToString(), quote.No, noStock, bom.QuotePartNo, bom.QuoteMFG, bom.QuotePackage, bom.QuoteDateCode, bom.QuoteLeadTime, quoteQty, quotePriceUSD, quotePriceCNY, bom.Remark, quote.Country, quote.Currency, quote.SalesName, bom.Id.ToString() }
                };
                // The index runs on across all quotes starting at 1. It is both the dictionary key
                // and the first cell of each row, so keys never repeat.
                excelDict.Add(index, model);
                index++;
            }
        }

        return CreateExcelFile(excelDict);
    }
    #endregion

    #region 采购单备货
    /// <summary>
    ///  采购单备货
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    /// <exception cref="Warning"></exception>
    /// <exception cref="NotFoundException"></exception>
    public async Task<string> ProcureStock(ProcureStockDto dto)
    {
        // An unknown id raises NotFoundException, and only an order still in PurchaseWaiting may
        // proceed.
        var salesOrder = await DbContext.QueryByIdAsync<SalesOrder>(dto.Id).ConfigureAwait(false) ?? throw new NotFoundException();
        if (salesOrder.State != (int)SalesOrderStateEnum.PurchaseWaiting)
        {
            throw new Warning("已经在备货中");
        }

        var salesOrderLines = await DbContext.Query<SalesOrderLine>().Where(p => p.SaleOrderId == salesOrder.Id).ToListAsync().ConfigureAwait(false);
        var company = await DbContext.QueryByIdAsync<Company>(salesOrder.CompanyId).ConfigureAwait(false);
        // The current operator is looked up by Client.Id and may be null if no admin user matches.
        var user = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(p => p.Id == Client.Id).ConfigureAwait(false);
        var sendPurchasePendings = new List<PurchasePending>();
        var revertPurchasePendings = new List<PurchasePending>();
        foreach (var item in salesOrderLines)
        {
            // Lines flagged as platform stock are skipped.
            if (item.IsPlatformStock)
            {
                continue;
            }
        }
        return string.Empty;
    }
    #endregion
}
