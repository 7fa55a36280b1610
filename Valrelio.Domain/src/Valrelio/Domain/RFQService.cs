/*
 * Cancels one requirement-sheet detail row and carries that cancellation through to its
 * requirement sheet and to any quotation requests that reference the row. The detail, the sheet,
 * the change log and the quotation records are all written inside one database transaction. That
 * transaction is committed at the end and the session is disposed in all cases. The sheet itself
 * is cancelled once none of its detail rows remains active. Each linked quotation request is
 * cancelled, moved to quoted or left unchanged, depending on the states of its other rows.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.Log;
using TALVARIO.Mapper;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// 询价服务
    /// </summary>
    public partial class RFQService : AppServiceBase, IRFQService
    {
        /// <summary>
        /// 作废需求单明细
        /// </summary>
        public async Task<string> CancelBomDetailAsync(BomDetailIDto dto)
        {
            // The cancel reason is checked before the transaction opens, so this Warning reaches
            // the caller as-is rather than being turned into the generic failure below.
            if (!dto.CancelReasonId.HasValue)
                throw new Warning("请选择作废原因");
            // Opened before the first query so that the detail, sheet, log and quotation updates
            // commit together at the end.
            DbContext.Session.BeginTransaction();
            try
            {
                // 查询，如果存在
                {
                    // 查询需求单明细
                    List<BomDetail> details = DbContext.Query<BomDetail>().Where(x => x.BMID == dto.BMID).ToList();
                    // The detail is looked up among the rows of the sheet given by BMID. If no row
                    // matches, nothing here is updated or logged, but the quotation handling below
                    // still runs.
                    BomDetail entity = details.FirstOrDefault(x => x.BDID == dto.BDID);
                    if (entity != null)
                    {
                        // Setting the in-memory status lets the check below count this row as
                        // cancelled. For example, if a sheet has two details and the other is
                        // already -1, no active row remains and the sheet is cancelled too.
                        entity.Status = -1;
                        // 更新明细为作废
                        DbContext.Update<BomDetail>(x => x.BDID == dto.BDID, a => new BomDetail
                        {
                            Status = -1,
                            CancelReasonId = dto.CancelReasonId,
                        });

                        // 是否需要作废需求单
                        if (details.Where(x => x.Status != -1).ToList().Count == 0)
                        {
                            // 更新需求单作废
                            DbContext.Update<BomMaster>(x => x.BMID == dto.BMID, a => new BomMaster
                            {
                                Status = -1,
                                CancelReasonId = dto.CancelReasonId,
                            });
                        }

                        // 生成变更日志
                        ChangeLog m_cl = new ChangeLog();
                        // The log records only the model and manufacturer of the cancelled row as
                        // the old value.
                        LogData m_ld = new LogData
                        {
                            ItemName = "需求单明细",
                            OperatName = "做废",
                        };
                        m_ld.Logs.Add(new LogItem
                        {
                            ItemName = "型号/厂商",
                            OldValue = $"{entity.PartNo}/{entity.MFG}",
                        });
                        m_cl.Logs.Add(m_ld);
                        // Writes the log against the sheet ID, so BMID must have a value here.
                        await AddLogAsync(entity.BMID.Value, m_cl);

                    }
                }


                // 处理与BOM关联的询价单信息
                {
                    // 查询，与bom相关的询价单
                    List<PurchaseQuoteBom> boms = await DbContext.Query<PurchaseQuoteBom>().Where(x => x.BomId == dto.BDID).ToListAsync();
                    // Runs only when at least one quotation-request row points at the cancelled
                    // detail ID.
                    if (boms != null && boms.Count > 0)
                    {
                        // 获取相关询价单ID
                        List<Guid> purchaseQuoteIds = boms.Select(x => x.PurchaseQuoteId).Distinct().ToList();

                        // 查询询价单信息
                        List<PurchaseQuote> purchaseQuotes = await DbContext.Query<PurchaseQuote>().Where(x => purchaseQuoteIds.Contains(x.Id)).ToListAsync();
                        // Each request is handled on its own, and each ends in one of three
                        // outcomes: cancelled, set to quoted, or left with its current state.
                        foreach (var purchaseQuote in purchaseQuotes)
                        {
                            // 如果询价单只有一种BOM，则询价单自动作废
                            if (purchaseQuote.BomCount == 1)
                            {
                                // 更新主表状态为作废
                                await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuote.Id, x => new PurchaseQuote
                                {
                                    State = PurchaseQuoteStateEnum.Cancelled.ToInt()
                                });
                                // 更新子表状态为作废
                                await DbContext.UpdateAsync<PurchaseQuoteBom>(x => x.PurchaseQuoteId == purchaseQuote.Id, x => new PurchaseQuoteBom
                                {
                                    State = PurchaseQuoteBomStateEnum.Cancelled.ToInt()
                                });
                            }
                            else
                            {
                                // 查询询价单BOM信息
                                List<PurchaseQuoteBom> purchaseQuoteBoms = DbContext.Query<PurchaseQuoteBom>(x => x.PurchaseQuoteId == purchaseQuote.Id).ToList();

                                // 更新询价单中的BOM状态
                                PurchaseQuoteBom tmpBom = purchaseQuoteBoms.FirstOrDefault(x => x.Id == dto.BDID);
                                // The in-memory state is changed as well, so that this row is
                                // counted in the cancelled-or-rejected list built next.
                                tmpBom.State = PurchaseQuoteBomStateEnum.Cancelled.ToInt();
                                // 更新BOM状态
                                await DbContext.UpdateAsync<PurchaseQuoteBom>(x => x.Id == tmpBom.Id, x => new PurchaseQuoteBom
                                {
                                    State = PurchaseQuoteBomStateEnum.Cancelled.ToInt()
                                });

                                // 取得询价单中已作废或驳回的BOM
                                List<PurchaseQuoteBom> inCation = purchaseQuoteBoms.Where(x => x.State == PurchaseQuoteBomStateEnum.Cancelled.ToInt() || x.State == PurchaseQuoteBomStateEnum.驳回询价.ToInt()).ToList();
                                // 询价单中所有BOM均已作废或驳回，则询价单自动作废
                                if (inCation.Count == purchaseQuote.BomCount)
                                {
                                    // 更新主表状态为作废
                                    await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuote.Id, x => new PurchaseQuote
                                    {
                                        State = PurchaseQuoteStateEnum.Cancelled.ToInt()
                                    });
                                    // Example: with BomCount 3, where one row was already
                                    // rejected, one already cancelled and this one is now
                                    // cancelled, 3 equals 3 and the request is cancelled.
                                    continue;
                                }
                                // 除去已作废和驳回的BOM
                                List<PurchaseQuoteBom> exclusionCancel = purchaseQuoteBoms.Except(inCation).ToList();

                                // 剩余BOM均为作废状态，则询价单自动作废
                                if (exclusionCancel.Where(x => x.State == PurchaseQuoteBomStateEnum.Cancelled.ToInt()).ToList().Count == exclusionCancel.Count)
                                {
                                    // 更新主表状态为作废
                                    await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuote.Id, x => new PurchaseQuote
                                    {
                                        State = PurchaseQuoteStateEnum.Cancelled.ToInt()
                                    });
                                    // exclusionCancel keeps no Cancelled rows, so both counts here
                                    // are equal only when it is empty (both zero).
                                    continue;
                                }
                                // If every remaining row is in the 采购未报价 state, the request is set
                                // to Quoted. For example, with BomCount 3, one row just cancelled
                                // and two in 采购未报价, the request becomes Quoted.
                                if (exclusionCancel.Where(x => x.State == PurchaseQuoteBomStateEnum.采购未报价.ToInt()).ToList().Count == exclusionCancel.Count)
                                {
                                    // 更新状态为已报价
                                    await DbContext.UpdateAsync<PurchaseQuote>(x => x.Id == purchaseQuote.Id, x => new PurchaseQuote
                                    {
                                        State = PurchaseQuoteStateEnum.Quoted.ToInt()
                                    });
                                    // If neither condition holds, the request keeps its existing
                                    // state.
                                    continue;
                                }
                            }
                        }
                    }
                }

                // Committed only after every quotation request has been processed.
                DbContext.Session.CommitTransaction();

                return "需求单明细已作废";
            }
            catch (Exception ex)
            {
                // The full input is serialized into the log, because the exception thrown to the
                // caller carries only a fixed message.
                ExLogger.Log($"作废需求单明细失败，参数bmid：{dto.ToJsonString()}\r\n{ex}");
                // Any failure, including a database error, reaches the caller as this same generic
                // exception. The original error appears only in the log.
                throw new Exception("作废失败");
            }
            finally
            {
                // Runs on success and on failure, so the session is released after every call.
                DbContext.Session.Dispose();
            }
        }
    }
}
