/*
 * Cancels an after-sales record for an order inside one database transaction. Records whose refund
 * is finished or whose inbound state is past Arrived are refused before the transaction starts. A
 * record still under review is not cancelled at once: a new cancel-audit is queued, its SQL
 * actions built from the existing audit's actions, and the record moves to Unaudited. A record in
 * Not_After_Sales or Unaudited is cancelled directly, with its order reset and its audits closed.
 * Every other state is refused.
 */
using Chloe;
using Chloe.Extension;
using Valrelio.Entity;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 停止售后
        /// </summary>
        /// <param name="id">售后单ID</param>
        public async Task<string> StopAfterSales(Guid? id)
        {
            // Both null and the empty Guid are rejected before any query runs.
            if (id == null || id == Guid.Empty)
                throw new Warning("参数错误, 售后单Id不能为空");

            var afterSales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == id)
                ?? throw new Warning("售后单不存在");

            if (afterSales.RefundState == AfterSalesRefundStateEnum.Finish.ToInt())
                throw new Warning("售后单已退款, 不允许取消");

            // InboundState is compared as a number, so any state ordered after Arrived counts as
            // already stored. Because these checks run before the transaction, their Warnings
            // reach the caller unwrapped.
            if (afterSales.InboundState > AfterSalesInboundStateEnum.Arrived.ToInt())
                throw new Warning("售后单已入库, 不允许取消");

            var state = afterSales.State.IntToEnum<AfterSalesStateEnum>();
            var sName = "售后单" + state.Description();

            // From here on every exception, including the Warnings thrown by the switch, goes
            // through the catch below, where it is rolled back and rethrown wrapped in a plain
            // Exception.
            DbContext.Session.BeginTransaction();
            try
            {
                var msg = string.Empty;

                switch (state)
                {
                    case AfterSalesStateEnum.Under_Review:
                        // The existing audit for this record supplies the SQL actions that the
                        // cancel-audit inverts.
                        var audit = await DbContext.Query<Audit>().FirstOrDefaultAsync(x => x.SourceId == afterSales.Id);

                        // The cancel-audit is assigned to the admin user found by a fixed
                        // nickname.
                        var administrator = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(x => x.NickName == "Morgan");
                        var entity = new Audit
                        {
                            Id = Guid.NewGuid(),
                            Name = "售后单取消审核",
                            Type = AuditTypeEnum.AfterSalesCancel.ToInt(),
                            TypeName = AuditTypeEnum.AfterSalesCancel.Description(),
                            SourceId = afterSales.Id,
                            Source = afterSales.No,
                            State = AuditStateEnum.待处理.ToInt(),

                            ExecutorId = administrator.UserID.Value,
                            ExecutorName = administrator.NickName ?? string.Empty,
                            PassExecute = audit.AntiPassExecute,
                            AntiPassExecute = audit.PassExecute,
                            RejectExecute = audit.AntiRejectExecute,
                            AntiRejectExecute = audit.RejectExecute,
                            Remark = "售后单取消审核",

                            CreatorId = _CurrentUser.UserID.Value,
                            CreatorName = _CurrentUser.NickName,
                            CreateTime = DateTime.Now
                        };
                        // The pass action first runs the old audit's anti-pass SQL and then sets
                        // the record to Cancelled, UnRefund and UnStored. The anti-pass action
                        // runs the old pass SQL and then restores Under_Review, Refunding and
                        // Arrived.
                        entity.PassExecute += $@"UPDATE AfterSales SET State = {AfterSalesStateEnum.Cancelled.ToInt()}, RefundState = {AfterSalesRefundStateEnum.UnRefund.ToInt()},
                                                InboundState = {AfterSalesInboundStateEnum.UnStored.ToInt()} WHERE Id = '{afterSales.Id}';";
                        entity.AntiPassExecute += $@"UPDATE AfterSales SET State = {AfterSalesStateEnum.Under_Review.ToInt()}, RefundState = {AfterSalesRefundStateEnum.Refunding.ToInt()},
                                                InboundState = {AfterSalesInboundStateEnum.Arrived.ToInt()} WHERE Id = '{afterSales.Id}';";
                        // Rejecting the cancellation has the same effect as undoing its approval,
                        // and undoing a rejection has the same effect as approving it, so the two
                        // pairs share their SQL.
                        entity.RejectExecute = entity.AntiPassExecute;
                        entity.AntiRejectExecute = entity.PassExecute;
                        await DbContext.InsertAsync(entity);

                        // Unaudited marks the record as waiting on the cancel-audit. A second call
                        // in this state takes the direct-cancel branch below.
                        await DbContext.UpdateAsync<AfterSales>(x => x.Id == afterSales.Id, x => new AfterSales
                        {
                            State = AfterSalesStateEnum.Unaudited.ToInt()
                        });

                        // The order's after-sales flag is cleared now, before the cancel-audit is
                        // decided.
                        await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == afterSales.OrderId, x => new SalesOrder
                        {
                            AfterSalesState = AfterSalesStateEnum.Not_After_Sales.ToInt()
                        });

                        msg = "取消成功, 待审核";
                        break;
                    case AfterSalesStateEnum.Not_After_Sales:
                    case AfterSalesStateEnum.Unaudited:
                        await DbContext.UpdateAsync<AfterSales>(x => x.Id == id, x => new AfterSales
                        {
                            State = AfterSalesStateEnum.Cancelled.ToInt(),
                            RefundState = AfterSalesRefundStateEnum.UnRefund.ToInt(),
                            InboundState = AfterSalesInboundStateEnum.UnStored.ToInt()
                        });

                        await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == afterSales.OrderId, x => new SalesOrder
                        {
                            AfterSalesState = AfterSalesStateEnum.Not_After_Sales.ToInt()
                        });

                        // Every audit whose SourceId is this record is marked Processed, including
                        // any pending cancel-audit.
                        await DbContext.UpdateAsync<Audit>(x => x.SourceId == afterSales.Id, x => new Audit
                        {
                            State = AuditStateEnum.Processed.ToInt()
                        });

                        msg = "取消成功";
                        break;
                    case AfterSalesStateEnum.AuditFailed:
                        throw new Warning("售后单已驳回, 不允许取消");
                    case AfterSalesStateEnum.Complete:
                        throw new Warning("售后单已完成, 不允许取消");
                    case AfterSalesStateEnum.Cancelled:
                        throw new Warning("售后单已取消, 不允许取消");
                    default:
                        throw new Warning("售后单状态不允许取消");
                }

                // Commit is reached only through a branch that did not throw, and both such
                // branches set msg.
                DbContext.Session.CommitTransaction();

                return msg;
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                ExLogger.Log($"取消售后单失败", ex);
                throw new Exception($"取消售后单失败", ex);
            }
            finally
            {
                // The session is disposed on every exit, whether the transaction was committed or
                // rolled back.
                DbContext.Session.Dispose();
            }
        }
    }
}
