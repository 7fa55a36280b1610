/*
 * Turns selected inquiry (RFQ) detail rows into a new purchase quote with one quote line per row,
 * lists quotes and quote lines by page, loads a single quote, and saves buyer pricing on quote
 * lines one at a time or in bulk. Notification reads the RFQ header, its chosen detail rows, the
 * customer and the country name, then builds the quote in memory. It then updates the RFQ counters
 * and detail statuses and inserts the quote and its lines in one transaction on DbContext.Session.
 * The two page queries filter, sort by creation time and page in memory, then fill display names
 * from the full admin user list. Updates stamp the current user as buyer on the lines and on their
 * quote header.
 */
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using Chloe;
using System.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.ComponentModel;
using Valrelio.Domain.IRepository;
using TALVARIO.Log;
using System.Net.Http;
using System.Web;
using Microsoft.Extensions.Configuration;
using Valrelio.Domain.Utils;
using NPOI.SS.Formula;
using System.Security.Cryptography;
using NPOI.SS.Formula.Functions;
using Elasticsearch.Net;
using TALVARIO.Mapper;
using System.Dynamic;
using NPOI.Util;

namespace Valrelio.Domain.IService
{
    public partial class ProcureService : AppServiceBase, IProcureService
    {
        /// <summary>
        /// Supplies the next PurchaseQuote sequence number when a quote is created in
        /// NoticeCheckPriceAsync.
        /// </summary>
        public SequenceService _sequenceService { get; set; }
        public UserService _userService { get; set; }
        #region 报价单
        /// <summary>
        /// 通知询价明细
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> NoticeCheckPriceAsync(NoticeProcureDto dto)
        {
            // RFQBomIds is read without a null check, so callers must send a list, even an empty
            // one, which is rejected here.
            if (dto.RFQId == null || dto.RFQId == Guid.Empty || dto.RFQBomIds.Count == 0)
            {
                throw new Warning("询价单Id或询价明细Id不能为空");
            }

            // 是否有询价单
            var rfq = await DbContext.Query<BomMaster>().FirstOrDefaultAsync(x => x.BMID == dto.RFQId.Value) ?? throw new Warning("询价单不存在");
            // 询价明细
            var rfqBoms = await DbContext.Query<BomDetail>().Where(x => x.BMID == dto.RFQId.Value && dto.RFQBomIds.Contains(x.BDID)).ToListAsync();
            // Only rows that belong to this RFQ and are among the selected ids are kept. Ids from
            // other RFQs are dropped silently, so BomCount can be lower than RFQBomIds.Count.
            if (rfqBoms.Count == 0)
            {
                throw new Warning("询价明细不存在或未选择");
            }

            // 判断选中的客户是否存在
            var company = await DbContext.Query<Company>().FirstOrDefaultAsync(x => x.CompanyID == rfq.CompanyID.Value);
            if (company == null)
            {
                throw new Warning("客户不存在");
            }

            // Read synchronously. If no region matches rfq.Country, the quote and its lines store
            // an empty country.
            var country = DbContext.Query<Region>().FirstOrDefault(x => x.RegionValue == rfq.Country)?.NameCN;

            //构建报价单
            PurchaseQuote purchaseQuote = new PurchaseQuote()
            {
                Id = Guid.NewGuid(),
                State = PurchaseQuoteStateEnum.Submit.ToInt(),
                RFQId = rfq.BMID.Value,
                RFQNo = rfq.BomNo ?? string.Empty,
                Country = country ?? string.Empty,
                Currency = rfq.Currency,
                BomCount = rfqBoms.Count,
                SalesId = rfq.SalerID.Value,
                CreatorId = _CurrentUser.UserID.Value
            };
            // The serial from the PurchaseQuote sequence goes to PrefixSerialNo with "QP" plus
            // today's date as yyyyMMdd.
            var no = await _sequenceService.GetNextNumber(SequenceTypeEnum.PurchaseQuote);
            purchaseQuote.No = no.PrefixSerialNo($"QP{DateTime.Now:yyyyMMdd}");

            // 询价明细转报价明细
            var purchaseQuoteBoms = new List<PurchaseQuoteBom>();
            // Each line copies the RFQ header fields and the row's requested values, with null
            // text turned into empty strings and null numbers into 0. The counters change per row:
            // a row still marked "未通知" raises NoticeCount by one, and any other row lowers
            // InquireCount by one. For example, InquireCount 1 with two rows that were already
            // notified drops to -1, and the check after the loop clamps it back to 0.
            foreach (var item in rfqBoms)
            {
                var purchaseQuoteBom = new PurchaseQuoteBom()
                {
                    Id = Guid.NewGuid(),
                    PurchaseQuoteId = purchaseQuote.Id,
                    SortNo = item.SerialNo.GetValueOrDefault(),
                    RFQId = rfq.BMID.Value,
                    RFQNo = rfq.BomNo ?? string.Empty,
                    Country = country ?? string.Empty,
                    Currency = rfq.Currency,
                    SalesId = rfq.SalerID.Value,
                    BomId = item.BDID.Value,
                    BomPartNo = item.PartNo ?? string.Empty,
                    BomMFG = item.MFG ?? string.Empty,
                    BomDateCode = item.DateCode ?? string.Empty,
                    BomPackage = item.Package ?? string.Empty,
                    BomLeadTime = item.LeadTime ?? string.Empty,
                    BomQty = item.InquireQty.GetValueOrDefault(),
                    BomUnitPrice = item.TargetPrice.GetValueOrDefault(),
                    SalesRemark = item.Description ?? string.Empty,
                    CreatorId = _CurrentUser.UserID.Value
                };
                //询价单通知记录
                if (item.NotifyStatus == "未通知")
                    rfq.NoticeCount = rfq.NoticeCount + 1;
                else
                    rfq.InquireCount = rfq.InquireCount - 1;

                purchaseQuoteBoms.Add(purchaseQuoteBom);
            }
            //询价单查价次数不允许
            if (rfq.InquireCount < 0)
                rfq.InquireCount = 0;

            // Every database write happens inside this transaction. A failure in any of the four
            // statements rolls back the counters, the statuses and the inserts together.
            try
            {
                DbContext.Session.BeginTransaction();
                // Writes the counters computed in memory above rather than incrementing them in
                // SQL, so the result depends on the values read at the start.
                await DbContext.UpdateAsync<BomMaster>(x => x.BMID == rfq.BMID, x => new BomMaster()
                {
                    InquireCount = rfq.InquireCount,
                    NoticeCount = rfq.NoticeCount
                });
                // Resets each selected detail to notified and pending pricing and clears its
                // no-stock flag, so a row notified again starts a fresh pricing round.
                await DbContext.UpdateAsync<BomDetail>(x => dto.RFQBomIds.Contains(x.BDID), x => new BomDetail()
                {
                    NotifyStatus = "已通知",
                    InquireStatus = "待查价",
                    NoStock = false,
                });
                // The header is inserted before its lines, and each line already holds the
                // header's Id through PurchaseQuoteId.
                await DbContext.InsertAsync(purchaseQuote);
                await DbContext.InsertRangeAsync(purchaseQuoteBoms);
                DbContext.Session.CommitTransaction();
                return "通知成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // Rethrows as a Warning with the original message appended, so the caller sees one
                // error type whichever step failed.
                throw new Warning("通知失败：" + ex.Message);
            }
            finally
            {
                // The session is disposed on success and on failure alike.
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 报价单搜索
        /// </summary>
        /// <returns></returns>
        public async Task<PageResult<PurchaseQuote>> GetPurchaseQuotePageAsync(PurchaseQuotePageDto dto)
        {
            // Filters are added only for criteria that are filled in, and they are combined with
            // AND.
            var query = DbContext.Query<PurchaseQuote>();
            if (!dto.No.IsEmpty())
            {
                query = query.Where(x => x.No.Contains(dto.No));
            }
            if (!dto.RFQNo.IsEmpty())
            {
                query = query.Where(x => x.RFQNo.Contains(dto.RFQNo));
            }
            if (!dto.PartNo.IsEmpty())
            {
                // A part number search matches either the requested or the quoted part number on
                // the quote lines. The matching quote ids are first loaded into a list, and that
                // list then filters the headers.
                var purchaseQuoteIds = DbContext.Query<PurchaseQuoteBom>().Where(x => x.BomPartNo.Contains(dto.PartNo) || x.QuotePartNo.Contains(dto.PartNo)).Select(x => x.PurchaseQuoteId).ToList();
                query = query.Where(x => purchaseQuoteIds.Contains(x.Id));
            }
            // State is an array here, so several states can match at once. An empty array adds no
            // filter.
            if (dto.State != null && dto.State.Length > 0)
            {
                query = query.Where(x => dto.State.Contains(x.State));
            }
            if (dto.SalesIds != null && dto.SalesIds.Count > 0)
            {
                query = query.Where(x => dto.SalesIds.Contains(x.SalesId));
            }
            if (dto.BuyerIds != null && dto.BuyerIds.Count > 0)
            {
                query = query.Where(x => dto.BuyerIds.Contains(x.BuyerId));
            }

            // The whole filtered, newest-first result is loaded first. RecordCount comes from its
            // full length, and the page is cut from it in memory.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            // Page is 1-based. For example, Page 3 and Size 20 skip 40 rows and take rows 41 to
            // 60.
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            if (pageData.Count > 0)
            {
                // All admin users are loaded once and matched in memory for both sales and buyer
                // names on each row of the page.
                var adminUser = await DbContext.Query<AdminUser>().ToListAsync();
                pageData.ForEach(x =>
                {
                    var sales = adminUser.FirstOrDefault(u => u.UserID == x.SalesId);
                    if (sales != null)
                    {
                        // Shown as the user name passed through RemoveMailSuffix, followed by the
                        // nick name in parentheses. If no user matches, SalesName keeps its loaded
                        // value.
                        x.SalesName = sales.UserName.RemoveMailSuffix() + "(" + sales.NickName + ")";
                    }
                    // An unknown or empty buyer gives an empty name rather than null.
                    x.BuyerName = adminUser.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                });
            }

            return new PageResult<PurchaseQuote>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        /// <summary>
        /// 报价明细搜索
        /// </summary>
        /// <returns></returns>
        public async Task<PageResult<PurchaseQuoteBom>> GetPurchaseQuoteBomPageAsync(PurchaseQuoteBomPageDto dto)
        {
            var query = DbContext.Query<PurchaseQuoteBom>();
            if (!dto.RFQNo.IsEmpty())
            {
                query = query.Where(x => x.RFQNo.Contains(dto.RFQNo));
            }
            if (!dto.PartNo.IsEmpty())
            {
                query = query.Where(x => x.BomPartNo.Contains(dto.PartNo) || x.QuotePartNo.Contains(dto.PartNo));
            }
            // Unlike the quote search, State here is one value that must match exactly.
            if (dto.State != null)
            {
                query = query.Where(x => x.State == dto.State);
            }
            if (dto.IsNoStock != null)
            {
                // IsNoStock arrives in a form that ToBooleanHasNull converts before it is compared
                // with the line's flag.
                query = query.Where(x => x.IsNoStock == dto.IsNoStock.ToBooleanHasNull());
            }
            if (dto.SalesIds != null && dto.SalesIds.Count > 0)
            {
                query = query.Where(x => dto.SalesIds.Contains(x.SalesId));
            }
            if (dto.BuyerIds != null && dto.BuyerIds.Count > 0)
            {
                query = query.Where(x => dto.BuyerIds.Contains(x.BuyerId));
            }

            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            // The page is cut by creation time first and only then reordered by SortNo. The SortNo
            // order therefore applies within the page, not across the whole result.
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).OrderBy(o => o.SortNo).ToList();

            if (pageData.Count > 0)
            {
                var adminUser = await DbContext.Query<AdminUser>().ToListAsync();
                var serialNo = 0;
                pageData.ForEach(x =>
                {
                    // SerialNo is a display counter that restarts at 1 on every page. It follows
                    // the SortNo order, not the stored sort number.
                    x.SerialNo = ++serialNo;

                    var sales = adminUser.FirstOrDefault(u => u.UserID == x.SalesId);
                    if (sales != null)
                    {
                        x.SalesName = sales.UserName.RemoveMailSuffix() + "(" + sales.NickName + ")";
                    }
                    x.BuyerName = adminUser.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                });
            }

            return new PageResult<PurchaseQuoteBom>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }
        /// <summary>
        /// 报价通过Id获取报价单详情
        /// </summary>
        /// <param name="purchaseQuoteId"></param>
        /// <returns></returns>
        public async Task<PurchaseQuote> GetQuoteByIdAsync(Guid? purchaseQuoteId)
        {
            // Only a null id is rejected here. An id with no matching quote is not checked before
            // quote is used below.
            if (purchaseQuoteId == null)
            {
                throw new Warning("报价id为空");
            }
            var quote = await DbContext.Query<PurchaseQuote>().FirstOrDefaultAsync(x => x.Id == purchaseQuoteId.Value);
            // Lines are returned in SortNo order, which is the RFQ detail SerialNo copied at
            // notification.
            quote.PurchaseQuoteBoms = DbContext.Query<PurchaseQuoteBom>().Where(x => x.PurchaseQuoteId == purchaseQuoteId).OrderBy(x=>x.SortNo).ToList() ?? new List<PurchaseQuoteBom>();
            var sales = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(x => x.UserID == quote.SalesId);
            // Uses the same name format as the page queries, and an empty string when no sales
            // user matches.
            quote.SalesName = sales == null ? string.Empty : sales.UserName.RemoveMailSuffix() + "(" + sales.NickName + ")";
            return quote;
        }
        /// <summary>
        /// 更新报价明细
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> UpdateQuoteAsync(UpdateQuoteBomDto dto)
        {
            // Only Guid.Empty is rejected. An unknown id fails at the lookup below with its own
            // warning.
            if (dto.Id == Guid.Empty)
            {
                throw new Warning("报价单明细Id不能为空");
            }
            var quoteBom = await DbContext.Query<PurchaseQuoteBom>().FirstOrDefaultAsync(x => x.Id == dto.Id) ?? throw new Warning("采购报价明细不存在");

            //没货时清空报价内容
            if (dto.IsNoStock)
            {
                // Marking a line no-stock discards any quote values sent in the request and blanks
                // all the text fields. Quantity and all four prices are set to zero.
                quoteBom.QuotePartNo = string.Empty;
                quoteBom.QuoteMFG = string.Empty;
                quoteBom.QuoteDateCode = string.Empty;
                quoteBom.QuotePackage = string.Empty;
                quoteBom.QuoteLeadTime = string.Empty;
                quoteBom.QuoteQty = 0;
                quoteBom.CostPriceUSD = decimal.Zero;
                quoteBom.QuotePriceUSD = decimal.Zero;
                quoteBom.CostPriceCNY = decimal.Zero;
                quoteBom.QuotePriceCNY = decimal.Zero;
                quoteBom.Remark = string.Empty;
            }
            else
            {
                // Values are stored as sent. Unlike the bulk update, no USD/CNY conversion is done
                // here.
                quoteBom.QuotePartNo = dto.QuotePartNo;
                quoteBom.QuoteMFG = dto.QuoteMFG;
                quoteBom.QuoteDateCode = dto.QuoteDateCode;
                quoteBom.QuotePackage = dto.QuotePackage;
                quoteBom.QuoteLeadTime = dto.QuoteLeadTime;
                quoteBom.QuoteQty = dto.QuoteQty;
                quoteBom.CostPriceUSD = dto.CostPriceUSD;
                quoteBom.QuotePriceUSD = dto.QuotePriceUSD;
                quoteBom.CostPriceCNY = dto.CostPriceCNY;
                quoteBom.QuotePriceCNY = dto.QuotePriceCNY;
                quoteBom.Remark = dto.Remark;
            }

            // This is the change to the header's NoStockCount, taken before IsNoStock is
            // overwritten. A line going from no-stock to in stock gives -1, the reverse gives +1,
            // and no change in the flag gives 0.
            var noStock = 0;
            if (quoteBom.IsNoStock && !dto.IsNoStock) { noStock = -1; }
            if (!quoteBom.IsNoStock && dto.IsNoStock) { noStock = 1; }

            // The current user becomes the line's buyer on every save, whoever priced it before.
            quoteBom.BuyerId = _CurrentUser.UserID.Value;
            quoteBom.BuyerName = _CurrentUser.NickName;
            quoteBom.IsNoStock = dto.IsNoStock;
            quoteBom.UpdateTime = DateTime.Now;
            
            // The header is touched only when the flag flips. NoStockCount + noStock is computed
            // by the database, so it builds on the stored count rather than on a value read here.
            if (noStock != 0)
            {
                await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == quoteBom.PurchaseQuoteId, x => new PurchaseQuote()
                {
                    NoStockCount = x.NoStockCount + noStock,
                    BuyerId = _CurrentUser.UserID.Value,
                    BuyerName = _CurrentUser.NickName
                });
            }

            // Saves the whole entity, including the fields cleared or copied above.
            await DbContext.UpdateAsync(quoteBom);

            return "保存成功";
        }

        /// <summary>
        /// 批量更新报价单
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<string> BulkUpdateQuoteAsync(List<UpdateQuoteBomDto> dtos)
        {
            // The transaction starts before the try, so each failure inside it, including the
            // exchange rate lookup, reaches the rollback.
            DbContext.Session.BeginTransaction();
            try
            {
                // Only ids that exist are loaded and processed. Request entries with unknown ids
                // are ignored without an error.
                var ids = dtos.Select(x => x.Id).ToList();
                var purchaseQuoteBoms = await DbContext.Query<PurchaseQuoteBom>().Where(x => ids.Contains(x.Id)).ToListAsync();
                // Lines are grouped by their quote header, so each affected header gets exactly
                // one buyer update after its lines are saved.
                var purchaseQuoteIds = purchaseQuoteBoms.Select(x => x.PurchaseQuoteId).Distinct().ToList();

                //汇率
                var exchangeRate = RedisHelper.Get<List<ExchangeRate>>("ExchangeRate");
                // The USD rate comes from the cached "ExchangeRate" list and converts between the
                // USD and CNY quote prices below.
                var usdRate = exchangeRate.FirstOrDefault(x => x.Currency == "USD").Rate;
                foreach (var purchaseQuoteId in purchaseQuoteIds)
                {
                    var tmp = purchaseQuoteBoms.Where(x => x.PurchaseQuoteId == purchaseQuoteId).ToList();
                    foreach (var quoteBom in tmp)
                    {
                        // Unlike UpdateQuoteAsync, the request values are copied even when
                        // IsNoStock is true, and NoStockCount on the header is left unchanged.
                        var model = dtos.FirstOrDefault(x => x.Id == quoteBom.Id);
                        quoteBom.QuotePartNo = model.QuotePartNo;
                        quoteBom.QuoteMFG = model.QuoteMFG;
                        quoteBom.QuoteDateCode = model.QuoteDateCode;
                        quoteBom.QuotePackage = model.QuotePackage;
                        quoteBom.QuoteLeadTime = model.QuoteLeadTime;
                        quoteBom.QuoteQty = model.QuoteQty;
                        quoteBom.CostPriceUSD = model.CostPriceUSD;
                        quoteBom.QuotePriceUSD = model.QuotePriceUSD;
                        quoteBom.CostPriceCNY = model.CostPriceCNY;
                        quoteBom.QuotePriceCNY = model.QuotePriceCNY;
                        quoteBom.Remark = model.Remark;
                        quoteBom.BuyerId = _CurrentUser.UserID.Value;
                        quoteBom.BuyerName = _CurrentUser.NickName;
                        quoteBom.UpdateTime = DateTime.Now;
                        quoteBom.IsNoStock = model.IsNoStock;

                        // The missing price is filled from the other one, but only when that other
                        // price is positive. For example, USD 2 with CNY 0 at a rate of 7.1 gives
                        // CNY 14.2. When both prices are positive, both are kept as sent.
                        if (quoteBom.QuotePriceUSD > 0 && quoteBom.QuotePriceCNY <= 0)
                        {
                            quoteBom.QuotePriceCNY = quoteBom.QuotePriceUSD * usdRate;
                        }
                        if (quoteBom.QuotePriceCNY > 0 && quoteBom.QuotePriceUSD <= 0)
                        {
                            // CNY is converted back to USD and rounded to 5 decimals with midpoint
                            // away from zero. For example, CNY 14.2 at 7.1 gives USD 2.00000.
                            quoteBom.QuotePriceUSD = Math.Round(quoteBom.QuotePriceCNY / usdRate, 5, MidpointRounding.AwayFromZero);
                        }

                        await DbContext.UpdateAsync(quoteBom);
                    }

                    // Only the buyer is stamped on the header. Counts and state are left as they
                    // are.
                    await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuoteId, x => new PurchaseQuote()
                    {
                        BuyerId = _CurrentUser.UserID.Value,
                        BuyerName = _CurrentUser.NickName
                    });
                }
                DbContext.Session.CommitTransaction();
                // An empty string signals success, unlike the text messages the other save methods
                // return.
                return string.Empty;
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // Any failure is rethrown as a plain Exception that carries the full text of the
                // original exception, including its stack trace, instead of a Warning.
                throw new Exception($"保存失败,错误信息：\r\n{ex}");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }
        #endregion

    }
}
