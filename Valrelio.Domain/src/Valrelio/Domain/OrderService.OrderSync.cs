/*
 * Pushes a stored payment record to the "/api/notice/mallreceiving" endpoint through LarkClient
 * and then marks it as synced. It also accepts inbound JSON payloads: an order notice, whose
 * message log goes to the chat service, and a sales report, which is inserted as a row. QueryOrder
 * builds a Chloe query from the current user's permissions and optional filters, and GetOrderList
 * pages that query and fills in lines, status text and the currency symbol for each order. Manual
 * payment sync loads a payment by ID and then delegates to the same push.
 */
using Valrelio.Entity;
using Valrelio.Entity.GeneralModel;
using Valrelio.Entity.ViewModels;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using static TALVARIO.Util.EnumerableEx;
using static TALVARIO.Util.IEnumerableExtension;
using static TALVARIO.Util.StringExt;
using static TALVARIO.Util.TEntityExt;
using static Valrelio.Entity.DomainEntityExt;
using Chloe;
using Chloe.Exceptions;
using static Valrelio.Entity.Constant;
using static TALVARIO.Util.ExpressionExtension;
using System.Runtime.InteropServices;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// Loads the order through GetOrderDetail, with true as the second argument, and hands it
        /// to SyncMallOrder; nothing is returned to the caller.
        /// </summary>
        public async Task ManualSyncOrderData(Guid? orderID)
        {
            var order = GetOrderDetail(orderID, true);
            await SyncMallOrder(order);
        }

        /// <summary>
        /// 同步eck账户信息至erp
        /// </summary>
        public async Task SyncOrderPaymentRecords(Payments payments, int? erpID)
        {
            // Every step of the push sits inside this try, so any failure, including one from
            // PostAsync, is logged and swallowed and the caller cannot tell that it failed.
            try
            {
                var s = new MallReceivingRequest();
                s.OrderId = erpID;   //ERP订单ID
                //支付通道
                switch (payments.PaymentMethod)
                {
                    // Matching is exact and case-sensitive, so a value such as "Paypal" or "bank
                    // transfer" falls through to the default and is sent as channel 1, the same as
                    // PayPal.
                    case "paypal":
                    case "PayPal":
                        s.PaymentChannel = 1;
                        break;
                    case "card":
                    case "CreditCard":
                        s.PaymentChannel = 2;
                        break;
                    case "T/T":
                    case "BankTransfer":
                        s.PaymentChannel = 64;//银行转账
                        break;
                    default:
                        s.PaymentChannel = 1;
                        break;
                }
                // PaymentMethod is always 1, whichever channel was chosen above.
                s.PaymentMethod = 1;//国际线上
                s.OrderAmount = payments.Amount;
                s.PaymentAccount = payments.AccountNum;
                // The IsSync update runs only after this post completes without throwing, so a
                // failed post leaves the payment unflagged.
                await LarkClient.PostAsync<MallReceivingRequest>("/api/notice/mallreceiving", s);
                //添加发送订单后同步状态
                DbContext.Update<Payments>(a => a.PaymentID == payments.PaymentID, a => new Payments() { IsSync = true });
            }
            catch (Exception e)
            {
                ExLogger.Log("同步:" + e.Message, e);
            }
        }

        public async Task ManualSyncOrderPaymentRecords(PaymentsInputDto dto)
        {
            // Returns silently when PaymentID converts to Guid.Empty or ErpOrderID converts to
            // zero or less; for example, ErpOrderID 0 does nothing.
            if (dto.PaymentID.ToGuid() == Guid.Empty || dto.ErpOrderID.ToInt32() <= 0)
            {
                return;
            }
            var payment = await DbContext.Query<Payments>().FirstOrDefaultAsync(a => a.PaymentID == dto.PaymentID);
            // An unknown payment ID is ignored without any error or result.
            if (payment != null)
            {
                await SyncOrderPaymentRecords(payment, dto.ErpOrderID);
            }
        }

        /// <summary>
        /// 接收订单数据同步(s_mallSyncDataController/OrderSync)
        /// </summary>
        public async Task<ResultDataModel> OrderSyncAsync(DataSyncModel requestData)
        {
            try
            {
                // A null requestData throws when Data is read here and is reported through the
                // catch block, not through the parse-failure result.
                var dataModel = JsonHelper.ToModel<OrderSyncDataModel>(requestData.Data);
                if (dataModel == null)
                {
                    return new ResultDataModel { Message = "参数解析失败" };
                }

                //记录通知内容
                await _chatService.SendChatMessage(dataModel.MsgLog);

                // Success means only that the message log was passed to the chat service; nothing
                // is written to the database on this path.
                return new ResultDataModel { State = true, Code = 200, Message = "OK" };
            }
            catch (Exception ex)
            {
                // The whole request is serialized into the log so that a failing payload can be
                // inspected later.
                ExLogger.Log($"订单数据同步错误，参数：{JsonHelper.ToJsonString(requestData)}\n错误信息：{ex}\n");

                return new ResultDataModel { State = false, Message = "订单支付数据同步失败(PaymentSyncAsync)：" + ex.Message };
            }
        }

        /// <summary>
        /// Each call inserts one more report built by GetTmpData.
        /// </summary>
        public async Task<string> TestSalesData()
        {
            var item = GetTmpData();
            await DbContext.InsertAsync<SalesAnalysisReport>(item);
            return "OK";
        }
        /// <summary>
        ///销售订单相关
        ///销售数据推送服务（s_mallSyncDataController/SalesOrderDataSync）
        /// </summary>
        public async Task<ResultDataModel> SalesOrderDataSync(DataSyncModel requestData)
        {
            try
            {
                // A null request or empty payload is rejected before parsing; this result leaves
                // State and Code at their defaults.
                if (requestData == null || requestData.Data.IsEmpty())
                {
                    return new ResultDataModel { Message = "参数解析失败" };
                }

                var dataModel = JsonHelper.ToModel<SalesAnalysisReport>(requestData.Data);
                if (dataModel == null)
                {
                    return new ResultDataModel { State = false, Code = 400, Message = "数据为空" };
                }
                // The parsed report is inserted as it is, one row per call, with no check for an
                // earlier identical push.
                await DbContext.InsertAsync<SalesAnalysisReport>(dataModel);
                return new ResultDataModel { State = true, Code = 200, Message = "OK" };
            }
            catch (Exception ex)
            {
                ExLogger.Log($"订单数据同步错误，参数：{JsonHelper.ToJsonString(requestData)}\n错误信息：{ex}\n");

                return new ResultDataModel { State = false, Message = "订单支付数据同步失败(PaymentSyncAsync)：" + ex.Message };
            }

        }
        public SalesOrderSearchViewModel GetOrderList(SalesOrderQuery query)
        {

            // Paging happens before lines are loaded, so only the current page's order IDs go into
            // the line lookup.
            var result = QueryOrder(query).ToPageList(query);

            SalesOrderSearchViewModel searchViewModel = new SalesOrderSearchViewModel();
            var orderIds = result.Select(a => a.OrderID).ToArray();
            // A single query fetches the lines for the whole page, and they are grouped per order
            // in memory below.
            var orderLineList = DbContext.Query<SalesOrderLine>().Where(a => orderIds.Contains(a.OrderID)).ToList();
            result.ForEach(a =>
            {
                a.StatusBar = GetSalesOrderStatusBar(a);
               // The status text is always built in English, whatever the user's language.
               a.OrderStatusN = GetSalesOrderStatus(a, Language.English);
                a.OrderLineList = orderLineList.Where(d => d.OrderID == a.OrderID).OrderBy(d => d.CreateTime).ToList();

                a.Symbol = Constant.CurrencySymbolMaps[a.Currency];
            });
            // The paging metadata is copied into Pager, while OrderList receives the page's
            // orders.
            result.MapTo(searchViewModel.Pager);
            searchViewModel.OrderList = result.ToList();
            return searchViewModel;
        }

        /// <summary>
        /// 查询输出销售单
        /// </summary>
        /// <param name="query"></param>
        public IQuery<SalesOrderEx> QueryOrder(SalesOrderQuery query)
        {
            // The left join lets the PartNo filter reach line fields, but an order with several
            // lines appears once per line until the Distinct further down.
            var queryExp = DbContext.Query<SalesOrderEx>()
                .LeftJoin<SalesOrderLine>((a, b) => a.OrderID == b.OrderID);

            //未知用户不返回 数据
            if (_CurrentUser != null)
            {
                // Admins are unrestricted unless they are store staff, who are limited to the
                // salers they are authorized for; non-admins see only orders they created; with no
                // current user, none of these filters is added.
                if (_CurrentUser.IsAdmin.ToBooleanHasNull())
                {
                    //如果为员工，仅查看配置查看的用户数据
                    if (_CurrentUser.UserType == UserType.StoreStaff)
                    {
                        //获取当前员工被授权查看的数据权限
                        var userIDs = _userService.GetUserDataAuthorize(_CurrentUser.UserID);
                        queryExp = queryExp.Where((a, b) => userIDs.Contains(a.SalerID));
                    }
                }
                else
                {
                    //仅自己的订单
                    queryExp = queryExp.Where((a, b) => a.CreatorID == _CurrentUser.UserID);
                }
            }

            if (!string.IsNullOrEmpty(query.CompanyName))
            {
                queryExp = queryExp.Where((a, b) => a.CompanyName.Contains(query.CompanyName));
            }

            if (!string.IsNullOrEmpty(query.CreateAccount))
            {
                queryExp = queryExp.Where((a, b) => a.CreateAccount.Contains(query.CreateAccount));
            }

            if (query.SalerID != null)
            {
                // SalerID is a comma-separated list of Guids, and Guid.Parse throws a
                // FormatException if any element is malformed.
                List<Guid> tmpId = query.SalerID.Split(',').Select(x => Guid.Parse(x)).ToList();
                queryExp = queryExp.Where((a, b) => tmpId.Contains(a.SalerID.Value));
            }
            if (!string.IsNullOrEmpty(query.OrderNo))
            {
                // The text is matched as a substring of either the order's own number or its
                // source order number.
                queryExp = queryExp.Where((a, b) => a.OrderNo.Contains(query.OrderNo) || a.SourceOrderNo.Contains(query.OrderNo));
            }
            if (!string.IsNullOrEmpty(query.PartNo))
            {
                queryExp = queryExp.Where((a, b) => b.PartNo.Contains(query.PartNo));
            }
            if (query.StartTime != null)
            {
                // Both date bounds are inclusive, so an order dated exactly on StartTime or
                // EndTime is kept.
                queryExp = queryExp.Where((a, b) => a.OrderDate >= query.StartTime);
            }
            if (query.EndTime != null)
            {
                queryExp = queryExp.Where((a, b) => a.OrderDate <= query.EndTime);
            }
            if (query.OrderStatus != null)
            {
                // OrderStatus is converted with ToInt, whereas FollowState below uses int.Parse,
                // which throws on a non-numeric element.
                IEnumerable<int> tmpIds = query.OrderStatus.Split(',').Select(x => x.ToInt());
                queryExp = queryExp.Where((a, b) => tmpIds.Contains(a.OrderStatus.Value));
            }
            if (query.OrderSource != null)
            {
                queryExp = queryExp.Where((a, b) => a.OrderSource == query.OrderSource);
            }
            if (query.FollowState != null)
            {
                var tmpId = query.FollowState.Split(',').Select(x => int.Parse(x)).ToList();
                queryExp = queryExp.Where((a, b) => tmpId.Contains(a.FollowState));
            }
            if (query.Belong != null)
            {
                queryExp = queryExp.Where((a, b) => query.Belong == a.Belong);
            }
            if (query.CancelReasonIds != null && query.CancelReasonIds.Count > 0)
            {
                queryExp = queryExp.Where((a, b) => query.CancelReasonIds.Contains(a.CancelReasonId));
            }

            // Projecting back to the order row and applying Distinct collapses the duplicates
            // created by the line join.
            Chloe.IQuery<SalesOrderEx> result = queryExp.Select((a, b) => a).Distinct();
            if (query.PaymentStatus != null)
            {
                // Each requested payment status adds a predicate joined by Or; for example,
                // [Pending, Paid] keeps orders with PaidAmount 0 or with TotalAmount <=
                // PaidAmount, and a list without any of the three values adds no filter.
                Expression<Func<SalesOrderEx, bool>> queryPaymentState = null;
                if (query.PaymentStatus.Contains((int?)PaymentStatus.Pending))
                {
                    queryPaymentState = a => a.PaidAmount == default || a.PaidAmount == 0;
                }
                if (query.PaymentStatus.Contains((int?)PaymentStatus.PaidPart))
                {
                    queryPaymentState = queryPaymentState == null
                        ? (a => a.TotalAmount > a.PaidAmount && a.PaidAmount > 0)
                        : queryPaymentState.Or(a => a.TotalAmount > a.PaidAmount && a.PaidAmount > 0);
                }
                if (query.PaymentStatus.Contains((int?)PaymentStatus.Paid))
                {
                    // An overpaid order, such as total 100 and paid 120, also counts as Paid.
                    queryPaymentState = queryPaymentState == null
                        ? (a => a.TotalAmount <= a.PaidAmount)
                        : queryPaymentState.Or(a => a.TotalAmount <= a.PaidAmount);
                }
                if (queryPaymentState != null)
                {
                    result = result.Where(queryPaymentState);
                }
            }
            // Orders are sorted newest first, and GetOrderList pages them in this order.
            result = result.OrderByDesc(a => a.CreateTime);

            return result;
        }
    }
}
