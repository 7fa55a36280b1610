/*
 * Adds three order-service operations: a paged, filtered list of after-sales records, moving an
 * order to another salesperson, and cancelling an order. The list query combines the caller's
 * filters with a data-permission restriction for sales users, then pages in memory and formats
 * each returned row. The other two methods load the order, wrap its update and change log in a
 * session transaction, roll back and rethrow as a Warning on any failure, and dispose the session
 * in every case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 获取售后单分页列表
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<AfterSales>> GetAfterSalesPageListAsync(GetAfterSalesPageListDto dto)
        {
            // Only records whose State is above the Cancel value are listed, so cancelled records
            // and any lower states never appear.
            var query = DbContext.Query<AfterSales>().Where(x => x.State > AfterSalesStateEnum.Cancel.ToInt());

            // Sales users see only records whose SalesId is among the user IDs returned for their
            // data authorization; other user types are not restricted here.
            if (_CurrentUser.UserType == UserType.SaleUser)
            {
                var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                query = query.Where(x => userIDs.Contains(x.SalesId));
            }

            // Number and company name are matched as substrings, while OrderNo and Responsibility
            // further down must match exactly.
            if (dto.No.IsNotEmpty())
            {
                query = query.Where(x => x.No.Contains(dto.No));
            }

            if (dto.CompanyName.IsNotEmpty())
            {
                query = query.Where(x => x.CompanyName.Contains(dto.CompanyName));
            }

            //查询条件状态
            if (dto.StateList != null && dto.StateList.Count > 0)
            {
                // Empty or null filter lists are skipped rather than applied, so they mean "any
                // value" instead of matching nothing.
                query = query.Where(x => dto.StateList.Contains(x.State));
            }

            //查询条件类型
            if (dto.TypeList != null && dto.TypeList.Count > 0)
            {
                query = query.Where(x => dto.TypeList.Contains(x.Type));
            }
            if (dto.OrderNo.IsNotEmpty())
            {
                query = query.Where(x => x.OrderNo == dto.OrderNo);
            }

            if (dto.Responsibility.IsNotEmpty())
            {
                query = query.Where(x => x.Responsibility == dto.Responsibility);
            }

            if (dto.SalesIds != null && dto.SalesIds.Count > 0)
            {
                query = query.Where(x => dto.SalesIds.Contains(x.SalesId));
            }

            if (dto.RefundReasonIds != null && dto.RefundReasonIds.Count > 0)
            {
                query = query.Where(x => dto.RefundReasonIds.Contains(x.RefundReasonId));
            }


            // Every filtered row is loaded, newest first, so the total count comes from the full
            // list before paging.
            List<AfterSales> rows = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var count = rows.Count;
            // With Page 2 and Size 20, rows 21 to 40 are kept; a page past the end yields an empty
            // list while count still reports the full total.
            var table = rows.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            // These fields are filled before FormatAfterSales is run on the page rows below.
            user = await DbContext.Query<AdminUser>().ToListAsync();
            dictLineList = _dictService.GetDictLineList(new[] { DictLineCodeEnum.OrderRefundReason.ToString() });

            table.ForEach(FormatAfterSales);

            var result = new PageResult<AfterSales>()
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = count,
                ResultList = table
            };

            return result;
        }
        /// <summary>
        /// 转移销售员
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> MoveSalerAsync(MoveSalerDto dto)
        {
            // The order is read before the transaction begins, and a missing order stops the call
            // with a Warning.
            var order = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == dto.ID) ?? throw new Warning("订单不存在");
            // The current salesperson is read before the update so the log records the old name.
            // An order without a salesperson has no old name to record.
            var itemSalerUser = order.SalerID.HasValue ? _userService.GetAdminUser(order.SalerID.Value) : null;
            // dto.SalerID must have a value; this lookup runs before the transaction, so a null ID
            // fails without any update being made.
            var currSalerUser = _userService.GetAdminUser(dto.SalerID.Value);
            // The order update, the cache call and the change log are committed together or rolled
            // back together.
            DbContext.Session.BeginTransaction();
            try
            {
                //修改订单
                order.SalerID = dto.SalerID;
                _ = await DbContext.UpdateAsync(order);

                (await Task.Factory.StartNew(() => CacheSalesId(dto.SalerID.Value))).Wait();
                //日志
                var loginfo = new ChangeLog();
                var logdata = new LogData() { ItemName = "转移销售员", OperatName = "转移" };
                logdata.Logs.Add(new LogItem() { ItemName = "销售员", OldValue = itemSalerUser?.NickName, NewValue = currSalerUser.NickName });
                loginfo.Logs.Add(logdata);
                await AddLogAsync(order.OrderID.Value, loginfo);

                // Commit happens only after the log is written, so a logging failure also undoes
                // the salesperson change.
                DbContext.Session.CommitTransaction();
                return "转移销售员成功";
            }
            catch (System.Exception ex)
            {
                // The rollback runs before the error is logged and rethrown as a Warning whose
                // text includes the original message.
                DbContext.Session.RollbackTransaction();
                ExLogger.Log("转移销售员失败：" + ex.Message, ex);
                throw new Warning("转移销售员失败：" + ex.Message);
            }
            finally
            {
                // The session is disposed whether the method commits or fails.
                DbContext.Session.Dispose();
            }
        }
        /// <summary>
        /// 订单作废
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> OrderCancelAsync(OrderCancelDto dto)
        {
            var order = await DbContext.Query<SalesOrder>().FirstOrDefaultAsync(x => x.OrderID == dto.ID) ?? throw new Warning("订单不存在");
            // Cancelling an order that is already cancelled is refused, so a repeated request
            // makes no changes.
            if (order.OrderStatus == OrderEnum.Cancel.ToInt()) throw new Warning("订单已取消,请勿重复操作");

            //1 未收款的作废不提示
            //2 备货中,挂起中,不论什么方式有入库单的话,提示
            //3 已收款
            if (order.State != OrderStateEnum.NoPay)
            {
                // Unpaid orders skip this check and can always be cancelled without a prompt.
                var isExistEnterFlow = OrderExistFlow(order.OrderNo, (int)EnterWarehouseFlowStateEnum.Reject);
                //订单存在流程
                if (isExistEnterFlow)
                {
                    //挂起中,备货中
                    if (order.State == OrderStateEnum.Hang || order.State == OrderStateEnum.Preparing)
                    {
                        // Orders that are hung or being prepared cannot be cancelled while such a
                        // flow exists.
                        throw new Warning("订单已存在入库单,不可作废!");
                    }
                    else
                    {
                        // For other paid states, the caller must send IsPassFlow as true to have
                        // the flow cancelled along with the order.
                        if (dto.IsPassFlow == BoolEnum.True.ToInt())
                        {
                            //作废流程
                            CancelOrderFlow(order.OrderNo, (int)EnterWarehouseFlowStateEnum.Reject);
                        }
                        else
                        {
                            // Without that confirmation the method returns a prompt and changes
                            // nothing, so the caller can ask the user and resend with IsPassFlow
                            // set.
                            return "还存在入库单,是否需要作废该订单";
                        }
                    }
                }
            }

            //业绩回退
            await UpdateAchievement(dto.ID, AchievementTypeEnum.Sub, OrderChangeTypeEnum.Cancel);

            //判断付款中和错账的申请单改为解决
            var isExistFinanceApply = OrderExistApplication(order.OrderNo);
            // The achievement rollback above and these application updates run before the
            // transaction opened below, so they are outside its rollback.
            if (isExistFinanceApply == true)
            {
                // Only sales-side applications of the collecting or sales-error types for this
                // order are marked as revoked.
                var financeApplications = await DbContext.Query<FinanceApplication>().Where(x => x.OrderID == order.OrderID && x.Apply == FinanceApplicationApplyEnum.Sales.ToInt() && (x.Type == FinanceApplicationTypeEnum.Collecting.ToInt() || x.Type == FinanceApplicationTypeEnum.SalesError.ToInt())).ToListAsync();
                foreach (var item in financeApplications)
                {
                    item.State = FinanceApplicationStateEnum.Revoked.ToInt();
                    await UpdateFinanceApplication(item);
                }
            }

            // Only the status change and its log entry are covered by this transaction.
            DbContext.Session.BeginTransaction();
            try
            {
                order.OrderStatus = OrderEnum.Cancel.ToInt();
                await DbContext.UpdateAsync(order);

                var loginfo = new ChangeLog();
                var logdata = new LogData() { ItemName = "订单状态", OperatName = "订单作废" };
                logdata.Logs.Add(new LogItem() { ItemName = "订单状态", OldValue = "-", NewValue = "作废" });
                loginfo.Logs.Add(logdata);
                await AddLogAsync(order.OrderID.Value, loginfo);

                // The success message is returned only after the commit succeeds.
                DbContext.Session.CommitTransaction();

                return "作废成功";
            }
            catch (System.Exception ex)
            {
                // On failure the status change is undone and the error is logged, then rethrown as
                // a Warning.
                DbContext.Session.RollbackTransaction();
                ExLogger.Log("作废失败：" + ex.Message, ex);
                throw new Warning("作废失败：" + ex.Message);
            }
            finally
            {
                // Disposing in finally releases the session on both the success and failure paths.
                DbContext.Session.Dispose();
            }
        }
    }
}
