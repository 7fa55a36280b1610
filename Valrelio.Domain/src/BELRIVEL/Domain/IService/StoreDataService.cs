/*
 * Receives data-sync requests from the storefront, checks their RSA signature and passes each one
 * to the payment, order or RFQ handler that its request type selects. The handlers are settable
 * properties, and the selected one must be assigned before DataSync runs.
 */
using BELRIVEL.Entity;
using BELRIVEL.Entity.ViewModels;
using TALVARIO.Util;
using TALVARIO.Util.Helpers;
using System.Threading.Tasks;

namespace BELRIVEL.Domain.IService
{
    public class StoreDataService : AppServiceBase, IStoreDataService
    {
        public PayPalService _payPalService { get; set; }
        public OrderService _orderService { get; set; }
        public RFQService _rfqService { get; set; }
        public async Task<ResultDataModel> DataSync(DataSyncModel model)
        {
            if (model == null)
            {
                return new ResultDataModel { Message = "请求参数为空" };
            }
            var requestType = model.RequestType.IntToEnum<DataSyncEnum>();
            // The text that Verify checks is the configured key plus TimeSpan and Data. Renaming
            // or reordering these members changes that text. RequestType is not part of it.
            var json = new { Key = AppSettingsConfig.GetConfigValue("StoreDataSyncKey"), model.TimeSpan, model.Data }.ToJsonString();
            if (!RsaUtil.Verify(model.Sign, json))
            {
                return new ResultDataModel { State = true, Code = 200, Message = "验签失败(PaymentSyncAsync)" };
            }
            // The switch runs only after the signature check passes. Unmatched types return a
            // message without calling any handler.
            return requestType switch
            {
                //paypal支付同步信息
                DataSyncEnum.Payment => await _payPalService.PaymentSyncAsync(model),
                //订单同步
                DataSyncEnum.Order => await _orderService.OrderSyncAsync(model),
                //RFQ询价同步
                DataSyncEnum.RFQ => await _rfqService.RFQSyncAsync(model),
                _ => new ResultDataModel { Message = "数据同步类型未知" }
            };
        }
    }
}
