/*
 * Cancels a sales order after checking it is not already cancelled and that any payment has been
 * fully refunded. Inside one transaction it marks the order and its unreasoned lines as cancelled
 * and handles any linked inbound records. It then writes a change log. Any failure rolls back all
 * of these writes.
 */
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.Enums;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        public async Task<string> CancelOrderAsync(OrderCancelDto dto)
        {
            if (dto.OrderId == Guid.Empty) throw new Warning("请输入正确的订单Id");

            if (dto.CancelReasonId == null) throw new Warning("请输入取消原因");
            if (string.IsNullOrWhiteSpace(dto.Wilfulness)) throw new Warning("请输入责任人");
            // A missing order raises a plain exception here, before the transaction starts, so
            // nothing needs rolling back.
            var salesOrder = await DbContext.Query<SalesOrder>().Where(x => x.OrderID == dto.OrderId).FirstOrDefaultAsync() ?? throw new Exception("订单不存在");
            if (salesOrder.OrderStatus == OrderEnum.Cancel.ToInt()) throw new Warning("订单已取消,请勿重复操作");
            // Payment blocks cancellation unless it was fully refunded: paid 100 with refunded 100
            // passes, while paid 100 with refunded 40 throws.
            if (salesOrder.PaidAmount > 0 && salesOrder.PaidAmount != salesOrder.RefundAmount) throw new Warning("订单已付款, 请按售后单处理");

            DbContext.Session.BeginTransaction();
            try
            {
                // OrderStatus is written as OrderEnum.Cancel, the value the duplicate check above
                // compares against.
                await DbContext.UpdateAsync<SalesOrder>(a => a.OrderID == dto.OrderId, x => new SalesOrder()
                {
                    OrderStatus = OrderEnum.Cancel.ToInt(),
                    CancelReasonId = dto.CancelReasonId,
                    CancelWilfulness = dto.Wilfulness
                });
                // Only lines with no cancel reason receive the order's reason, so reasons already
                // set on individual lines are kept.
                await DbContext.UpdateAsync<SalesOrderLine>(x => x.OrderID == dto.OrderId && x.CancelReasonId == null, x => new SalesOrderLine()
                {
                    CancelReasonId = dto.CancelReasonId
                });
                // 看入库单是否需要取消， 理论上是完成的状态
                var warehouseInbounds = DbContext.Query<WarehouseInbound>().Where(x => x.OrderId == dto.OrderId).ToList();
                if (warehouseInbounds.Count > 0)
                {
                    // Lines from every inbound record of the order are gathered into one
                    // sales-return batch and passed to AddSpotStocksAsync in a single call.
                    var spotStocks = new AddWarehouseSpotStockListDto()
                    {
                        Type = WarehouseInboundTypeEnum.SALES_RETURN
                    };
                    warehouseInbounds.ForEach(inbound =>
                    {
                        spotStocks.SpotStocks.AddRange(inbound.Lines);
                    });

                    // Every inbound record of the order gets the same state before the stock batch
                    // is added; both writes stay inside the transaction.
                    await DbContext.UpdateAsync<WarehouseInbound>(x => x.OrderId == dto.OrderId, x => new WarehouseInbound
                    {
                        State = WarehouseInboundStateEnum.已入库.ToInt()
                    });

                    await AddSpotStocksAsync(spotStocks);
                }

                ChangeLog log = new ChangeLog();
                log.Logs.Add(new LogData() { ItemName = "销售订单", OperatName = "取消" });
                await AddLogAsync(dto.OrderId.Value, log);

                DbContext.Session.CommitTransaction();
                return "取消成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // Validation warnings are rethrown as they are; other failures are rethrown as a
                // general exception carrying the original.
                if (ex is Warning) throw;
                throw new Exception($"订单取消失败：{ex.Message}", ex);
            }
            finally
            {
                // The session is disposed on every path, whether the transaction committed or
                // rolled back.
                DbContext.Session.Dispose();
            }
        }
    }
}
