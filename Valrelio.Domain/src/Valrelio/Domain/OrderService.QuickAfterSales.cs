/*
 * Creates a quick after-sales record for a sales order inside one database transaction. It
 * validates the request, loads the order, its lines and the customer company, and builds an
 * AfterSales header whose totals come from the request. It then inserts one AfterSalesBom per
 * distinct order line and, unless the type is RefundGoods, one AfterSalesDetail per requested
 * outbound detail. Line-level quantity and amount changes are not applied directly. Instead they
 * are written into four SQL scripts (pass, anti-pass, reject, anti-reject) stored on an Audit row,
 * so they take effect only when that audit is acted on.
 */
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using System.Text;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// 订单服务类
    /// </summary>
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 快速售后单
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        /// <exception cref="Exception"></exception>
        public async Task<string> AddQuickAfterSalesAsync(QuickAfterSalesParam dto)
        {
            // These checks run before any query or transaction, so a rejected request touches
            // nothing in the database and needs no rollback.
            if (dto.Type == null) throw new Warning("参数错误, 退货类型不能为空");
            if (dto.Responsibility.IsEmpty()) throw new Warning("参数错误, 责任归属不能为空");
            if (dto.RefundReasonId == null) throw new Warning("参数错误, 退款原因不能为空");
            // The Boms checks throw on the first offending entry. An empty Boms list passes all of
            // them. For the return types it then fails at the outbound lookup; for RefundGoods it
            // yields a header with TotalCount 0 and no lines.
            if (dto.Boms.FirstOrDefault(x => x.BomId == null || x.BomId == Guid.Empty) != null) throw new Warning("参数错误, BomId不能为空");
            if (dto.Boms.FirstOrDefault(x => x.ReturnQty <= 0) != null) throw new Warning("参数错误, 退货数量需大于0");
            // Only RefundGoods may omit OutboundBomId, because only the other types tie each
            // returned quantity to a shipped outbound detail.
            if (dto.Type != AfterSalesTypeEnum.RefundGoods && dto.Boms.FirstOrDefault(x => x.OutboundBomId == null || x.OutboundBomId == Guid.Empty) != null) throw new Warning("参数错误, 退货单信息不能为空");

            var orderId = dto.OrderId;
            var order = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == orderId) ?? throw new Warning("销售订单不存在");

            // These lines are the only source used later to resolve each requested BomId. A BomId
            // not among them makes the per-line loop throw a Warning inside the transaction.
            var orderBoms = await DbContext.Query<SalesOrderLine>().Where(x => x.OrderID == orderId).ToListAsync();
            if (orderBoms == default) throw new Warning("销售订单明细不存在");

            var company = await DbContext.Query<Company>().FirstOrDefaultAsync(x => x.CompanyID == order.CompanyID) ?? throw new Warning("客户信息不存在");

            // Amount is stored net of the deduction, and TotalAmount adds handling fee and freight
            // but not TestingFee; missing values count as 0. Example: Amount 100, DeductionAmount
            // 10, HandlingFee 5, Freight 3 gives Amount 90 and TotalAmount 98.
            var _amount = (dto.Amount ?? 0) - (dto.DeductionAmount ?? 0);
            var _handlingFee = dto.HandlingFee ?? 0;
            var _freight = dto.Freight ?? 0;
            // The header starts Unaudited. SalesId, CreatorId and RefundReasonId use !.Value, so a
            // null SalerID or current UserID throws here, before the transaction begins.
            var afterSales = new AfterSales
            {
                Id = Guid.NewGuid(),
                State = AfterSalesStateEnum.Unaudited.ToInt(),
                Type = dto.Type.ToInt(),
                OrderId = order.OrderID,
                OrderNo = order.OrderNo,
                Remark = dto.Remark ?? string.Empty,
                Responsibility = dto.Responsibility ?? string.Empty,
                CompanyId = order.CompanyID ?? Guid.Empty,
                CompanyName = company.CompanyName ?? string.Empty,
                CompanyCategory = company.CompanyCategory ?? string.Empty,
                CustomerLevel = company.CompanyLevel ?? string.Empty,
                Currency = order.Currency ?? string.Empty,
                ExchangeRate = order.CNYExchangeRate ?? 0,
                Freight = _freight,
                TestingFee = dto.TestingFee ?? 0,
                Amount = _amount,
                DeductionAmount = dto.DeductionAmount ?? 0M,
                HandlingFee = _handlingFee,
                TotalAmount = _amount + _handlingFee + _freight,
                TotalCount = dto.Boms.Sum(x => x.ReturnQty),
                SalesId = order.SalerID!.Value,
                CreatorId = _CurrentUser.UserID!.Value,
                RefundReasonId = dto.RefundReasonId!.Value
            };
            // The serial comes from the AfterSale sequence with an RT prefix plus today's date as
            // yyyyMMdd. It is drawn before the transaction begins.
            afterSales.No = (await _sequenceService.GetNextNumber(SequenceTypeEnum.AfterSale)).PrefixSerialNo($"RT{DateTime.Now:yyyyMMdd}");

            // Stays empty for RefundGoods, so any later lookup against it finds nothing.
            List<WarehouseOutboundDetail> outboundDetailInfos = new();
            // The header is inserted without these two states; they reach the AfterSales row only
            // through the pass script. RefundGoods gives UnRefund/StoreUnRequired, ReturnRefund
            // gives UnRefund/UnStored, ReturnGoods gives 0/UnStored, and any other type leaves
            // both at 0.
            int refundState = 0, inboundState = 0;
            if (dto.Type != AfterSalesTypeEnum.RefundGoods) // 仅退款时不用校验出库单
            {
                // All outbound details named in the request are fetched in one query and reused
                // per line below.
                var outboundIds = dto.Boms.Select(x => x.OutboundBomId).Distinct().ToList();
                outboundDetailInfos = await DbContext.Query<WarehouseOutboundDetail>().Where(x => outboundIds.Contains(x.Id)).ToListAsync();
                // This fails only when none of the ids is found. A single missing id is caught
                // later, when its entry is processed in the per-line loop.
                if (outboundDetailInfos == null || outboundDetailInfos.Count == 0) throw new Warning("出库单明细不存在");

                // The found details must all share one OrderId; details from two orders are
                // refused.
                if (outboundDetailInfos.Select(x => x.OrderId).Distinct().Count() != 1) throw new Warning("请选择同一订单的明细进行退货");

                // Existence is checked only for the outbound header of the first detail.
                var outboundsId = outboundDetailInfos.First().WarehouseOutboundId;
                var outbounds = await DbContext.Query<WarehouseOutbound>().FirstOrDefaultAsync(x => x.Id == outboundsId);
                if (outbounds == null) throw new Warning("出库单不存在");

                if (dto.Type == AfterSalesTypeEnum.ReturnGoods)
                {
                    inboundState = AfterSalesInboundStateEnum.UnStored.ToInt();
                }
                else if (dto.Type == AfterSalesTypeEnum.ReturnRefund)
                {
                    refundState = AfterSalesRefundStateEnum.UnRefund.ToInt();
                    inboundState = AfterSalesInboundStateEnum.UnStored.ToInt();
                }
            }
            else
            {
                refundState = AfterSalesRefundStateEnum.UnRefund.ToInt();
                inboundState = AfterSalesInboundStateEnum.StoreUnRequired.ToInt();
            }

            // From here the header, order state, line rows, purchase updates and audit either
            // commit together or are rolled back together in the catch.
            DbContext.Session.BeginTransaction();
            try
            {
                await DbContext.InsertAsync(afterSales);
                // The order is marked Unaudited at once, while line-level changes wait for the
                // audit scripts.
                await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == orderId, x => new SalesOrder { AfterSalesState = AfterSalesStateEnum.Unaudited.ToInt() });

                // Every audit built here is assigned to the single admin user matched by a fixed
                // nickname. If none matches, reading user.UserID throws, and everything rolls back
                // as a general exception.
                var user = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(x => x.NickName == "Morgan");
                // The audit is built now but inserted last, because its four scripts are still
                // being filled by the per-line loop.
                var audit = new Audit
                {
                    Id = Guid.NewGuid(),
                    Name = "新建售后单审核",
                    Type = AuditTypeEnum.AfterSale.ToInt(),
                    TypeName = AuditTypeEnum.AfterSale.Description(),
                    SourceId = afterSales.Id,
                    Source = afterSales.No,
                    State = AuditStateEnum.待处理.ToInt(),
                    AuditorId = user.UserID.Value,
                    AuditorName = user.NickName,
                    Remark = "新建售后单审核",
                    CreatorId = _CurrentUser.UserID.Value,
                    CreatorName = _CurrentUser.UserName.RemoveMailSuffix() + "(" + _CurrentUser.NickName + ")",
                    CreateTime = DateTime.Now
                };
                // The pass script moves header and order to WaitOutbound, applies the refund and
                // inbound states chosen above, and copies the refund reason onto the order.
                StringBuilder passSql = new StringBuilder();
                passSql.AppendLine($"UPDATE AfterSales SET State = {AfterSalesStateEnum.WaitOutbound.ToInt()}, RefundState = {refundState}, InboundState = {inboundState} WHERE Id = '{afterSales.Id}';");
                passSql.AppendLine($"UPDATE SalesOrder SET RefundReasonId = {afterSales.RefundReasonId}, AfterSalesState = {AfterSalesStateEnum.WaitOutbound.ToInt()} WHERE OrderID = '{orderId}';");
                StringBuilder antiPassSql = new StringBuilder();
                // Anti-pass resets the header to Unaudited/UnRefund/UnStored for every type and
                // clears the order's refund reason, undoing pass.
                antiPassSql.AppendLine($"UPDATE AfterSales SET State = {AfterSalesStateEnum.Unaudited.ToInt()}, RefundState = {AfterSalesRefundStateEnum.UnRefund.ToInt()}, " +
                    $"\r\n                                                    InboundState = {AfterSalesInboundStateEnum.UnStored.ToInt()} WHERE Id = '{afterSales.Id}';");
                antiPassSql.AppendLine($"UPDATE SalesOrder SET RefundReasonId = NULL, AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderID = '{orderId}';");
                StringBuilder rejectSql = new StringBuilder();
                // Reject marks the header AuditFailed with RefundFailure and StoreUnRequired, and
                // puts the order in InAfterSales. The order's refund reason is left as it was.
                rejectSql.AppendLine($"UPDATE AfterSales SET State = {AfterSalesStateEnum.AuditFailed.ToInt()}, RefundState = {AfterSalesRefundStateEnum.RefundFailure.ToInt()}," +
                    $"\r\n                                                    InboundState = {AfterSalesInboundStateEnum.StoreUnRequired.ToInt()} WHERE Id = '{afterSales.Id}';");
                rejectSql.AppendLine($"UPDATE SalesOrder SET AfterSalesState = {AfterSalesStateEnum.InAfterSales.ToInt()} WHERE OrderID = '{orderId}';");
                StringBuilder antiRejectSql = new StringBuilder();
                // Anti-reject returns header and order to Unaudited only. The refund and inbound
                // states written by reject stay on the header.
                antiRejectSql.AppendLine($"UPDATE AfterSales SET State = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE Id = '{afterSales.Id}';");
                antiRejectSql.AppendLine($"UPDATE SalesOrder SET RefundReasonId = NULL, AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderID = '{orderId}';");

                var bomIds = dto.Boms.Select(x => x.BomId).Distinct().ToList();
                // Purchase-pending rows for all requested lines with SalesOrderBomState at most
                // Normal are loaded once, before the loop.
                var purchasePending = await DbContext.Query<PurchasePending>().Where(x => bomIds.Contains(x.SalesOrderBomId) && x.SalesOrderBomState <= PurchasePendingOrderBomStateEnum.Normal.ToInt()).ToListAsync();
                // Each distinct BomId yields one AfterSalesBom. Request entries sharing it (one
                // per outbound detail) are summed as its aliquots. Example: entries with ReturnQty
                // 2 and 3 at unit price 1.5 give ReturnQty 5 and ReturnAmount 7.5.
                foreach (var bomId in dto.Boms.Select(x => x.BomId).Distinct())
                {
                    var bom = orderBoms.FirstOrDefault(x => x.OrderLineID == bomId) ?? throw new Warning("订单明细不存在");
                    var aliquots = dto.Boms.Where(x => x.BomId == bomId).ToList();
                    var afterSalesBom = new AfterSalesBom
                    {
                        Id = Guid.NewGuid(),
                        AfterSalesId = afterSales.Id,
                        OrderId = order.OrderID!.Value,
                        BomId = bom.OrderLineID!.Value,
                        PartNo = bom.PartNo,
                        MFG = bom.MFG ?? string.Empty,
                        DateCode = bom.DateCode ?? string.Empty,
                        Package = bom.Package ?? string.Empty,
                        Packing = string.Empty,
                        Qty = bom.Qty,
                        UnitPrice = bom.UnitPrice ?? 0,
                        Amount = bom.Amount ?? 0,
                        Quality = string.Empty,
                        SilkScreen = string.Empty,
                        Origin = string.Empty,
                        SupplierName = string.Empty,
                        ReturnQty = aliquots.Sum(x => x.ReturnQty),
                        ReturnAmount = aliquots.Sum(x => x.ReturnQty) * (bom.UnitPrice ?? 0)
                    };
                    // ReturnGoods adjusts the line's ReturnQty, RefundGoods its ReturnAmount, and
                    // ReturnRefund both. Anti-pass subtracts exactly what pass adds, so pass
                    // followed by anti-pass nets to zero. Reject and anti-reject change only the
                    // line state. Any other type appends nothing.
                    switch (dto.Type)
                    {
                        case AfterSalesTypeEnum.ReturnGoods:
                            passSql.AppendLine($"UPDATE SalesOrderLine SET ReturnQty = ReturnQty + {afterSalesBom.ReturnQty},\r\n                                            AfterSalesState = {AfterSalesStateEnum.WaitOutbound.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiPassSql.AppendLine($"UPDATE SalesOrderLine SET ReturnQty = ReturnQty - {afterSalesBom.ReturnQty}, \r\n                                            AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            rejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.AuditFailed.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiRejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            break;

                        case AfterSalesTypeEnum.RefundGoods:
                            passSql.AppendLine($"UPDATE SalesOrderLine SET ReturnAmount = ReturnAmount +{afterSalesBom.ReturnAmount},\r\n                                            AfterSalesState = {AfterSalesStateEnum.WaitOutbound.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiPassSql.AppendLine($"UPDATE SalesOrderLine SET ReturnAmount = ReturnAmount - {afterSalesBom.ReturnAmount}, \r\n                                            AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            rejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.AuditFailed.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiRejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            break;

                        case AfterSalesTypeEnum.ReturnRefund:
                            passSql.AppendLine($"UPDATE SalesOrderLine SET ReturnQty = ReturnQty + {afterSalesBom.ReturnQty}, ReturnAmount = ReturnAmount +{afterSalesBom.ReturnAmount},\r\n                                            AfterSalesState = {AfterSalesStateEnum.WaitOutbound.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiPassSql.AppendLine($"UPDATE SalesOrderLine SET ReturnQty = ReturnQty - {afterSalesBom.ReturnQty}, ReturnAmount = ReturnAmount - {afterSalesBom.ReturnAmount}, \r\n                                            AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            rejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.AuditFailed.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            antiRejectSql.AppendLine($"UPDATE SalesOrderLine SET AfterSalesState = {AfterSalesStateEnum.Unaudited.ToInt()} WHERE OrderLineID = '{afterSalesBom.BomId}';");
                            break;
                    }

                    // Inserted before its details so that AfterSalesBomId on each detail points at
                    // an existing row.
                    await DbContext.InsertAsync(afterSalesBom);

                    // 修改采购 订单退货数量 
                    if ((bom.ReturnQty + afterSalesBom.ReturnQty) >= bom.Qty)
                    {
                        // Runs when the line's recorded ReturnQty plus this return reaches the
                        // ordered Qty; for example, Qty 10 with 4 already returned and 6 now gives
                        // 10 ≥ 10. This update executes immediately within the transaction and is
                        // not deferred to the audit scripts.
                        var purchasePendingIds = purchasePending.Where(x => x.SalesOrderBomId == bom.OrderLineID).Select(x => x.Id).Distinct().ToList();
                        purchasePendingIds.ForEach(id =>
                        {
                            DbContext.Session.ExecuteNonQuery($"UPDATE PurchaseOrder SET ReturnQty = Qty WHERE Id = (SELECT PurchaseOrderLineId FROM PurchasePending WHERE Id = '{id}');");
                        });
                    }

                    // 退货的时候需要给明细退货数量
                    if (dto.Type != AfterSalesTypeEnum.RefundGoods)
                    {
                        // One AfterSalesDetail is created per request entry for this line, matched
                        // back to its entry and its loaded outbound detail by OutboundBomId.
                        var outboundIds = aliquots.Select(x => x.OutboundBomId).ToList();
                        foreach (var outboundBomId in outboundIds)
                        {
                            var afterSalesBomInfo = aliquots.FirstOrDefault(x => x.OutboundBomId == outboundBomId);
                            var outboundDetail = outboundDetailInfos.FirstOrDefault(x => x.Id == outboundBomId);
                            // Thrown inside the transaction, so it rolls back every insert so far
                            // and is rethrown unchanged as a Warning.
                            if (outboundDetail == null) throw new Warning("出库单明细不存在");
                            // Each entry's ReturnQty is compared with that one detail's
                            // OutboundQty. For example, returning 5 from a detail that shipped 4
                            // throws.
                            if (afterSalesBomInfo.ReturnQty > outboundDetail.OutboundQty)
                            {
                                throw new Warning($"型号: {outboundDetail.PartNo} 退货数量不能大于出库数量, 出库数量: {outboundDetail.OutboundQty}, 退货数量: {afterSalesBomInfo.ReturnQty}");
                            }
                            // Product fields here come from the outbound detail rather than the
                            // order line. The row also links the header, the AfterSalesBom, and
                            // the inbound and outbound records the goods passed through.
                            AfterSalesDetail detail = new AfterSalesDetail
                            {
                                Id = Guid.NewGuid(),
                                AfterSalesId = afterSales.Id,
                                AfterSalesBomId = afterSalesBom.Id,
                                OrderId = order.OrderID!.Value,
                                BomId = outboundDetail.BomId!.Value,
                                PartNo = outboundDetail.PartNo,
                                MFG = outboundDetail.MFG ?? string.Empty,
                                DateCode = outboundDetail.DateCode ?? string.Empty,
                                Package = outboundDetail.Package ?? string.Empty,
                                Packing = string.Empty,
                                Qty = outboundDetail.Qty,
                                UnitPrice = outboundDetail.UnitPrice ?? 0M,
                                Quality = string.Empty,
                                SilkScreen = string.Empty,
                                Origin = string.Empty,
                                SupplierName = string.Empty,
                                OutboundQty = outboundDetail.OutboundQty,
                                ReturnQty = afterSalesBomInfo.ReturnQty,
                                InboundId = outboundDetail.WarehouseInboundId,
                                InboundNo = outboundDetail.WarehouseInboundNo,
                                OutboundId = outboundDetail.WarehouseOutboundId,
                                OutboundNo = outboundDetail.WarehouseOutboundNo,
                                OutboundBomId = outboundDetail.Id,
                            };
                            await DbContext.InsertAsync(detail);
                        }
                    }
                }

                // The scripts are stored only now, after every line has appended its statements.
                audit.PassExecute = passSql.ToString();
                audit.AntiPassExecute = antiPassSql.ToString();
                audit.RejectExecute = rejectSql.ToString();
                audit.AntiRejectExecute = antiRejectSql.ToString();
                await DbContext.InsertAsync(audit);
                // Commit happens only after the audit insert, so a stored after-sales record
                // always has its pending audit.
                DbContext.Session.CommitTransaction();
                return "添加成功";
            }
            catch (Exception e)
            {
                // Any failure rolls back. Validation warnings are rethrown as they are; other
                // failures are rethrown as a general exception carrying the original.
                DbContext.Session.RollbackTransaction();
                // A bare throw keeps the Warning's type and stack, so callers can tell validation
                // messages apart from the wrapped general failures.
                if (e is Warning) throw;
                throw new Exception($"添加失败: {e.Message}", e);
            }
            finally
            {
                // Runs after commit or rollback alike, including when a Warning is rethrown.
                DbContext.Session.Dispose();
            }
        }
    }
}
