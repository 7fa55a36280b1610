/*
 * Confirms a PayPal checkout order and records it as a payment on a sales order. GetOrder fetches
 * the PayPal order through the SDK client and maps its invoice id back to an order number. When
 * that PayPal order is COMPLETED and not yet stored, it inserts a Payments row, asks OrderService
 * to recompute the order's paid amount, sends a template message and publishes a signed sync
 * message. PaymentSyncAsync handles a PaymentSyncDataModel payload by advancing the order status
 * and sending its chat message. Both methods turn exceptions into result objects instead of
 * throwing.
 */
using Valrelio.Entity;
using Valrelio.Entity.ViewModels;
using PayPalCheckoutSdk.Orders;
using PayPalCheckoutSdk.Payments;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// The services are assigned from outside and called directly, so they must be set before
    /// GetOrder runs.
    /// </summary>
    public class PayPalService : AppServiceBase, IPayPalService
    {
        /// <summary>
        /// 通用
        /// </summary>
        public CommonService _commonService { get; set; }
        /// <summary>
        /// 销售订单
        /// </summary>
        public OrderService _orderService { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public ChatService _chatService { get; set; }


        /// <summary>
        /// orderId is only used to fill the result when an exception is caught; otherwise OrderID
        /// comes from the order matched by invoice number.
        /// </summary>
        public async Task<PaymentResult> GetOrder(string payOrderId, Guid? orderId, string paymentMethod, bool debug = false)
        {
            PaymentResult result = new PaymentResult();
            try
            {
                OrdersGetRequest request = new OrdersGetRequest(payOrderId);

                PayPalHttp.HttpResponse response = await PayPalClient.client().Execute(request);
                PayPalCheckoutSdk.Orders.Order _result = response.Result<Order>();

                // Only the first purchase unit is read. An empty list throws, and the catch below
                // turns that into ActionTag 3.
                var purchaseUnit = _result.PurchaseUnits[0];

                string out_trade_no = purchaseUnit.InvoiceId;
                if (!string.IsNullOrEmpty(out_trade_no))
                {
                    // Removes every hyphen followed by three word characters, e.g. "SO1001-X7Q"
                    // becomes "SO1001", which is then matched against OrderNo.
                    out_trade_no = Regex.Replace(out_trade_no, @"\-\w{3}", "");
                }

                SalesOrder model = busContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderNo == out_trade_no);
                if (model == null)
                    throw new TALVARIO.Util.Warning("Order does not exist");

                result.OrderID = model.OrderID;
                // For any status other than COMPLETED, the result carries only OrderID, and
                // nothing is written or sent.
                if (_result.Status == "COMPLETED")
                {
                    result.ActionTag = 1;
                    result.TransactionID = _result.Id;
                    result.PaymentStatus = _result.Status;
                    result.PaymentType = paymentMethod;
                    result.PaymentAmount = purchaseUnit.AmountWithBreakdown.Value;
                    result.Currency = purchaseUnit.AmountWithBreakdown.CurrencyCode;
                    result.PaymentDate = _result.CreateTime;

                    // An existing payment with this TransactionID stops a repeated call from
                    // inserting, recalculating, messaging or syncing a second time.
                    Payments _model = busContext.Query<Payments>().FirstOrDefault(a => a.TransactionID == payOrderId);
                    if (_model == null)
                    {
                        Payments paymentModel = new Payments();
                        paymentModel.PaymentID = Guid.NewGuid();
                        paymentModel.SourceBillID = model.OrderID;
                        paymentModel.SourceBillNo = model.OrderNo;
                        paymentModel.PaymentType = 1;
                        paymentModel.PaymentMethod = paymentMethod;
                        paymentModel.TransactionID = _result.Id;
                        paymentModel.Currency = purchaseUnit.AmountWithBreakdown.CurrencyCode;
                        // Two rates are stored, from the payment currency to CNY and to the
                        // order's own currency.
                        paymentModel.CNYExchangeRate = _commonService.CalcExchangeRate(paymentModel.Currency, Currency.CNY.ToString());
                        paymentModel.TargetExchangeRate = _commonService.CalcExchangeRate(paymentModel.Currency, model.Currency);
                        paymentModel.Amount = purchaseUnit.AmountWithBreakdown.Value.ToDecimal();
                        paymentModel.CardNumber = _result.Payer.PayerId;
                        paymentModel.CreatorID = Guid.Empty;
                        paymentModel.CreateTime = DateTime.Now;
                        paymentModel.Remark = _result.Status;
                        paymentModel.AccountNum = "PayPal账号";
                        busContext.Insert(paymentModel);
                        // The recalculation runs after the insert so that the new payment row is
                        // part of the paid amount.
                        _orderService.UpdateSalesOrderPaidAmountAndPaymentStatus(model.OrderID); //2022/7/1

                        var smModel = new TemplateMessage()
                        {
                            TemplateCode = "1007",
                            OrderNo = model.OrderNo,
                            PaymentMethod = paymentModel.PaymentMethod,
                            PaymentAccount = paymentModel.CardNumber,
                            PaymentAmount = paymentModel.Amount,
                            Currency = paymentModel.Currency,
                            PaymentTime = paymentModel.CreateTime,
                            TransactionID = paymentModel.TransactionID,
                            ToAccount = "pay@store.example",
                        };
                        _commonService.SendMessage(smModel);

                        #region 发送支付数据同步消息
                        // This model carries the payment, the order's ErpID and the chat message
                        // to be delivered.
                        PaymentSyncDataModel pmModel = new PaymentSyncDataModel();
                        pmModel.PaymentsModel.Payments = paymentModel;
                        pmModel.PaymentsModel.ErpID = model.ErpID;
                        pmModel.MsgLog = new MsgLogDto
                        {
                            UserID = model.SalerID.ToString(),
                            SendFrom = "商城",
                            SendTo = model.SalerID.ToString(),
                            OrderNo = model.OrderNo,
                            Title = "订单支付",
                            Content = $"金额：{paymentModel.Amount}\n币种：{paymentModel.Currency}\n支付方式：{paymentModel.PaymentMethod}",
                            MsgType = 4//订单收款
                        };

                        DataSyncModel requestData = new DataSyncModel();
                        requestData.RequestType = (int)DataSyncEnum.PaymentsSync;
                        requestData.RequestTypeName = DataSyncEnum.PaymentsSync.GetName();
                        requestData.TimeSpan = DateTime.Now.ToString();
                        requestData.Data = JsonHelper.ToJsonString(pmModel);
                        string key = AppSettingsConfig.GetConfigValue("StoreDataSyncKey");
                        var oSign = new
                        {
                            Key = key,
                            TimeSpan = requestData.TimeSpan,
                            Data = requestData.Data
                        };
                        // The signature covers the key, TimeSpan and Data together, so TimeSpan
                        // and Data must not change after signing. The key itself is not placed in
                        // requestData.
                        requestData.Sign = TALVARIO.Util.Helpers.RsaUtil.Sign(JsonHelper.ToJsonString(oSign));
                        // When publishing fails, the chat message is sent directly here.
                        // PaymentSyncAsync sends the same MsgLog when it handles this model.
                        if (!RabbitMQHandler.Producer(RabbitMQConst.StoretSyncExchange,
                            RabbitMQConst.StoretSyncRoute,
                            RabbitMQConst.StoretSyncQueue,
                            RabbitMQConst.StoretSyncType, requestData))
                        {
                            await _chatService.SendChatMessage(pmModel.MsgLog);
                        }
                        #endregion

                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure, including a missing order, ends here with ActionTag 3 and the
                // innermost available message.
                result.ActionTag = 3;
                result.OrderID = orderId;
                result.Errors = new List<ErrorMsg>() { new ErrorMsg() { LongMessage = (ex.InnerException ?? ex).Message } };
            }
            return result;
        }

        public async Task<ResultDataModel> PaymentSyncAsync(DataSyncModel requestData)
        {
            try
            {
                // A payload that parses to null returns a message without setting State.
                PaymentSyncDataModel model = JsonHelper.ToModel<PaymentSyncDataModel>(requestData.Data);
                if (model == null)
                {
                    return new ResultDataModel { Message = "参数解析失败" };
                }
                SalesOrder order = DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == model.PaymentsModel.Payments.SourceBillID);
                if (order == null)
                {
                    return new ResultDataModel { Message = "订单不存在" };
                }

                // A null status is treated as 客户同意 in memory only; the database row changes only
                // through the update below.
                order.OrderStatus ??= OrderEnum.客户同意.ToInt();
                // Any status below 分销商已同意 is set to 客户同意, and higher statuses are left as they
                // are.
                if (order.OrderStatus < OrderEnum.分销商已同意.ToInt())
                {
                    await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder { OrderStatus = OrderEnum.客户同意.ToInt() });
                }
                // The chat message is sent whether or not the status was updated.
                await _chatService.SendChatMessage(model.MsgLog); // 2022/7/4
                return new ResultDataModel { State = true, Code = 200, Message = "OK" };
            }
            catch (Exception ex)
            {
                // The full request is logged before the error is returned with State false.
                ExLogger.Log($"订单支付数据同步错误，参数：{JsonHelper.ToJsonString(requestData)}\n错误信息：{ex}\n");
                return new ResultDataModel { State = false, Message = "订单支付数据同步失败(PaymentSyncAsync)：" + ex.Message };
            }
        }
    }
}
