/*
 * Receives signed data-sync requests from stores and passes them to the matching service. Each
 * entry point rejects a null model, rebuilds the signed text as JSON of the configured
 * StoreDataSyncKey value, the timestamp and the data, and checks model.Sign against it before
 * doing any work. DataSync picks the payment, order or RFQ service by request type.
 * CustomerCreditSync goes to the company service, and SalesOrderDataSync goes to the order
 * service. The four services are settable properties and must be assigned before these methods
 * run.
 */
using Chloe;
using Valrelio.Domain.IRepository;
using Valrelio.Domain.IService;
using Valrelio.Entity;
using Valrelio.Entity.Dto_s.OmsDtos;
using Valrelio.Entity.Dtos.InputDtos;
using Valrelio.Entity.Helpers;
using Valrelio.Entity.ViewModels;
using TALVARIO.AutoMapper;
using TALVARIO.Log;
using TALVARIO.Util;
using TALVARIO.Util.Helpers;
using System;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 店铺数据服务
    /// </summary>
    public class StoreDataService : AppServiceBase, IStoreDataService
    {
        #region 构造函数注入

        /// <summary>
        /// PayPal资金流水
        /// </summary>
        public PayPalService _payPalService { get; set; }

        /// <summary>
        /// 订单服务
        /// </summary>
        public OrderService _orderService { get; set; }

        /// <summary>
        /// 询价服务
        /// </summary>
        public RFQService _rfqService { get; set; }

        /// <summary>
        /// 客户服务
        /// </summary>
        public CompanyService _companyService { get; set; }

        #endregion


        #region 数据同步接口

        /// <summary>
        /// 店铺数据同步
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ResultDataModel> DataSync(DataSyncModel model)
        {
            //验签用
            if (model == null)
            {
                return new ResultDataModel() { Message = "请求参数为空" };
            }
            // RequestType is converted here, but it only decides anything after the signature
            // passes.
            var requestType = model.RequestType.IntToEnum<DataSyncEnum>(); //请求的数据类型
            // The JSON text built from this object is what gets verified, so reordering or
            // renaming privateKey, timeStamp or data changes that text and makes Verify fail.
            var parm = new
            {
                privateKey = AppSettingsConfig.GetConfigValue("StoreDataSyncKey"),
                timeStamp = model.TimeSpan,
                data = model.Data  //不要DataSyncModel对象直接传不然序列化可能还会出问题
            };
            var sign = JsonHelper.ToJsonString(parm);
            // The check runs against the exact string from ToJsonString, so the sender must have
            // signed the same three values serialized the same way.
            var isPass = RsaUtil.Verify(model.Sign, sign);
            if (!isPass)
            {
                return new ResultDataModel() { State = true, Code = 200, Message = "验签失败(PaymentSyncAsync)" };
            }

            ResultDataModel resultDataModel;
            // 1,支付资金流水,2,订单,3,询价 数据同步
            switch (requestType)
            {
                case DataSyncEnum.资金流水:
                    //支付资金流水
                    resultDataModel = await _payPalService.PaymentSyncAsync(model);
                    break;
                case DataSyncEnum.订单同步:
                    //订单数据同步
                    resultDataModel = await _orderService.OrderSyncAsync(model);
                    break;
                case DataSyncEnum.询价同步:
                    //询价数据同步
                    resultDataModel = await _rfqService.RFQSyncAsync(model);
                    break;
                // A request type outside the three handled values gets a message-only result, and
                // no service is called.
                default:
                    resultDataModel = new ResultDataModel() { Message = "数据同步类型未知" };
                    break;
            }
            return resultDataModel;
        }

        /// <summary>
        /// 信用额度同步
        /// </summary>
        /// <returns></returns>
        public async Task CustomerCreditSync(DataSyncModel model)
        {
            //验签用
            if (model == null)
            {
                // The method returns nothing, so a null model or a failed check (below) ends the
                // call with no signal to the caller.
                return;
            }
            var parm = new
            {
                privateKey = AppSettingsConfig.GetConfigValue("StoreDataSyncKey"),
                timeStamp = model.TimeSpan,
                data = model.Data
            };
            var sign = JsonHelper.ToJsonString(parm);
            var isPass = RsaUtil.Verify(model.Sign, sign);
            if (!isPass)
            {
                return;
            }
            // The whole model, Sign included, goes to the company service once the check passes.
            await _companyService.CompanyCreditSync(model);
        }

        /// <summary>
        /// 销售订单数据同步
        /// </summary>
        public async Task<ResultDataModel> SalesOrderDataSync(DataSyncModel model)
        {
            //验签用
            if (model == null)
            {
                return new ResultDataModel() { Message = "请求参数为空" };
            }
            var requestType = model.RequestType.IntToEnum<DataSyncEnum>(); //请求的数据类型
            var parm = new
            {
                privateKey = AppSettingsConfig.GetConfigValue("StoreDataSyncKey"),
                timeStamp = model.TimeSpan,
                data = model.Data
            };
            var sign = JsonHelper.ToJsonString(parm);
            var isPass = RsaUtil.Verify(model.Sign, sign);
            if (!isPass)
            {
                return new ResultDataModel() { State = true, Code = 200, Message = "验签失败(PaymentSyncAsync)" };
            }

            //销售订单数据同步
            var datas = await _orderService.SalesOrderDataSync(model);
            return datas;
        }
        #endregion
    }

}
