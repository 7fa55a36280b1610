/*
 * Confirms a PayPal checkout against a local sales order and records the payment once. GetOrder
 * fetches the PayPal order and trims its invoice ID to find the SalesOrder. When PayPal reports
 * COMPLETED and no Payments row has that transaction ID yet, it inserts the payment, moves the
 * order up to PendingReview, sends a notification message, and for store orders publishes a signed
 * sync message to RabbitMQ. If publishing fails, it sends a direct chat message instead.
 * PaymentSyncAsync handles the receiving end of such a sync: it unpacks the payload and forwards
 * its message log to the chat service.
 */
using System.Text.RegularExpressions;
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.Enums;
using BELRIVEL.Entity;
using BELRIVEL.Entity.ViewModels;
using PayPalCheckoutSdk.Orders;
using TALVARIO.Log;
using TALVARIO.Util;
using TALVARIO.Util.Helpers;

namespace BELRIVEL.Domain;

public class PayPalService : AppServiceBase, IPayPalService
{
    public CommonService _commonService { get; set; }

    public OrderService _orderService { get; set; }

    public ChatService _chatService { get; set; }

    /// <summary>
    /// Returns ActionTag 1 with PayPal's transaction details when the order is COMPLETED. Any other
    /// PayPal status leaves ActionTag as the PaymentResult default. Any exception, including an
    /// unknown order number, yields ActionTag 3 with the error text. A second call for the same
    /// payOrderId fills the result again, but the insert, status change, message and sync are
    /// skipped.
    /// </summary>
    public async Task<PaymentResult> GetOrder(string payOrderId, Guid? orderId,string paymentMethod, bool debug = false)
    {
        OptLogger.Log($"获取paypal支付记录:{HttpContextBase.Current.Request.Path}", payOrderId);
        var model = new PaymentResult();
        try
        {
            //This driver demonstrates how to retrieve the data from the Billing Order by passing the Order ID as a path parameter.
            var out_trade_no = string.Empty;
            var request = new OrdersGetRequest(payOrderId);
            //3. Call PayPal to Get the transaction
            var response = await PayPalClient.client().Execute(request);
            var result = response.Result<PayPalCheckoutSdk.Orders.Order>();
            var pu = result.PurchaseUnits[0];
            out_trade_no = pu.InvoiceId;
            if (!string.IsNullOrEmpty(out_trade_no))
            {
                // Removes every '-' followed by three word characters, so 'SO1001-A7b' becomes
                // 'SO1001'. The remainder must equal SalesOrder.OrderNo exactly, or the lookup
                // below throws the Warning.
                out_trade_no = Regex.Replace(out_trade_no, @"\-\w{3}", "");
            }

            var order = busContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderNo == out_trade_no) ?? throw new Warning("Order does not exist");
            // A null status becomes 0, so the <= comparison further down compares a number; a
            // lifted comparison with null would be false.
            order.OrderStatus = (int)order.OrderStatus.GetValueOrDefault();

            model.OrderID = order.OrderID;
            if (result.Status == "COMPLETED")
            {
                model.ActionTag = 1;
                model.TransactionID = result.Id;
                model.PaymentStatus = result.Status;
                model.PaymentType = paymentMethod;
                model.PaymentAmount = pu.AmountWithBreakdown.Value;
                model.Currency = pu.AmountWithBreakdown.CurrencyCode;
                model.PaymentDate = result.CreateTime;

                // 判断是否已存在支付记录
                var existPayList = busContext.Query<Payments>().FirstOrDefault(a => a.TransactionID == payOrderId);
                // The duplicate check uses the PayPal order ID. If a Payments row already has it,
                // nothing is written or sent, yet the result still carries ActionTag 1 and the
                // payment details.
                if (existPayList == null)
                {
                    //6. Save the transaction to your database
                    var payment = new Payments();
                    payment.PaymentID = Guid.NewGuid();
                    payment.SourceBillID = order.OrderID;
                    payment.SourceBillNo = order.OrderNo;
                    payment.OrderSource = order.OrderSource;
                    payment.PaymentType = (int)PaymentReceiptEnum.Sales;
                    payment.PaymentMethod = paymentMethod;
                    payment.TransactionID = result.Id;
                    payment.Currency = pu.AmountWithBreakdown.CurrencyCode;
                    // Two rates are stored: payment currency to CNY, and payment currency to the
                    // order's own currency.
                    payment.CNYExchangeRate = _commonService.CalcExchangeRate(payment.Currency, Currency.CNY.ToString());
                    payment.TargetExchangeRate = _commonService.CalcExchangeRate(payment.Currency, order.Currency);
                    payment.Amount = pu.AmountWithBreakdown.Value.ToDecimal();
                    payment.CardNumber = result.Payer == null ? string.Empty : result.Payer.PayerId;
                    payment.CreatorID = Guid.Empty;
                    payment.CreateTime = DateTime.Now;
                    payment.Remark = result.Status;
                    payment.AccountNum = "PayPal账号";
                    // New payments start as Pending, and the creator is recorded as Guid.Empty.
                    payment.PaymentReceiptStatus = PaymentReceiptStatusEnum.Pending.ToInt();

                    var paymentID = busContext.Insert(payment);
                    // The status only moves forward: an order already past PendingReview keeps its
                    // status. This write goes through DbContext, while the payment insert above
                    // used busContext.
                    if (order.OrderStatus <= OrderStatus.PendingReview.ToInt())
                    {
                        await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                        {
                            OrderStatus = (int)OrderStatus.PendingReview.ToInt()
                        });
                    }

                    // 发送邮件
                    var templateModel = new TemplateMessage
                    {
                        TemplateCode = "1007",
                        OrderNo = order.OrderNo,
                        PaymentMethod = payment.PaymentMethod,
                        PaymentAccount = payment.CardNumber,
                        PaymentAmount = payment.Amount,
                        Currency = payment.Currency,
                        PaymentTime = payment.CreateTime,
                        TransactionID = payment.TransactionID,
                        ToAccount = "pay@store.example"
                    };
                    // The message is built from the payment row just inserted, so its amount,
                    // currency and time match what was stored.
                    _commonService.SendMessage(templateModel);

                    // 商城订单需要回写支付信息
                    if (order.OrderSource == OrderSource.Store.ToInt())
                    {
                        // The sync payload for store orders carries the payment row, the order's
                        // ErpID, and a message log addressed to the order's SalerID.
                        var syncPaymentDetail = new PaymentSyncDataModel();
                        syncPaymentDetail.PaymentsModel.Payments = payment;
                        syncPaymentDetail.PaymentsModel.ErpID = order.ErpID;

                        var msgLog = new MsgLogDto();
                        msgLog.UserID = order.SalerID.ToString();
                        msgLog.SendFrom = "商城";
                        msgLog.SendTo = order.SalerID.ToString();
                        msgLog.OrderNo = order.OrderNo;
                        msgLog.Title = "订单支付";
                        msgLog.Content = $"金额：{payment.Amount}\n币种：{payment.Currency}\n支付方式：{payment.PaymentMethod}";
                        msgLog.MsgType = (int) MessageTypeEnum.PaymentSync;
                        syncPaymentDetail.MsgLog = msgLog;

                        //---------------start------同步商城通知------------------------
                        //此代码不可删除，添加新的商城同步逻辑时可参考此处
                        DataSyncModel outPut = new DataSyncModel
                        {
                            RequestType = (int)DataSyncEnum.PaymentSync,
                            RequestTypeName = DataSyncEnum.PaymentSync.GetName(),
                            TimeSpan = DateTime.Now.ToString(),
                            Data = JsonHelper.ToJsonString(syncPaymentDetail)
                        };

                        string ecKey = AppSettingsConfig.GetConfigValue("StoreDataSyncKey");
                        // The signature covers a JSON object of the configured StoreDataSyncKey,
                        // the timestamp string and the serialized data, in that order. Only
                        // TimeSpan, Data and Sign travel in outPut; the key itself does not.
                        outPut.Sign = RsaUtil.Sign(JsonHelper.ToJsonString(new { a = ecKey, b = outPut.TimeSpan, c = outPut.Data }));
                        var storeEcProducerCfg = AppSettingsConfig.GetSection<ChannelSetting>("ChannelSetting");
                        //如果数据推送至MQ不成功，则直接通过请求推送一次
                        var mqResult = RabbitMQHandler.Producer<DataSyncModel>(storeEcProducerCfg.Exchange, storeEcProducerCfg.Route,
                            storeEcProducerCfg.Queue, storeEcProducerCfg.Type, outPut);
                        // Producer returning false means the queue did not take the message, so
                        // the same message log goes out through the chat service directly instead.
                        if (!mqResult)
                        {
                            await _chatService.SendChatMessage(syncPaymentDetail.MsgLog);
                        }
                        //---------------end------同步商城通知------------------------

                    }
                }
            }
        }
        catch (Exception e)
        {
            model.ActionTag = 3;
            // The caller's orderId is used because the local order may never have been found.
            model.OrderID = orderId;
            model.Errors = new List<ErrorMsg>
            {
                new()
                {
                    // The innermost wrapped exception's message is preferred when there is one.
                    LongMessage = (e.InnerException ?? e).Message
                }
            };
        }
        return model;
    }

    /// <summary>
    /// 支付单同步，商城当支付单推送ERP时，由ERP回调系统进行处理
    /// </summary>
    public async Task<ResultDataModel> PaymentSyncAsync(DataSyncModel requestData)
    {
        try
        {
            // Data holds a JSON PaymentSyncDataModel of the kind GetOrder builds. A payload that
            // parses to null returns a result with only a message set. Any exception returns State
            // false with the error text.
            PaymentSyncDataModel paymentDetail = JsonHelper.ToModel<PaymentSyncDataModel>(requestData.Data);
            if (paymentDetail == null) return new ResultDataModel { Message = "参数解析失败" };
            await _chatService.SendChatMessage(paymentDetail.MsgLog);

            return new ResultDataModel { State = true, Code = 200, Message = "OK" };
        }
        catch (Exception e)
        {
            return new ResultDataModel { State = false, Message = $"订单支付数据同步失败(PaymentSyncAsync)：{e.Message}" };
        }
    }
}
