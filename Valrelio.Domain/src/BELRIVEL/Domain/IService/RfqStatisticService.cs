/*
 * Pulls daily inquiry statistics and out-of-stock reports from the ERP web API with plain HTTP GET
 * calls. GetRfqStatisticList sends two requests, one for inquiry totals and one for item-level
 * counts, and merges them by date into BomDataModel rows. The two no-stock methods return the
 * response text unparsed, wrapped in RfqStatistic, for the caller to read. The methods are static,
 * keep no state, and send a time range only when StartTime is set.
 */
using BELRIVEL.Entity;
using TALVARIO.Util;
using System.Collections.Generic;
using System.Linq;

namespace BELRIVEL.Domain.IService
{
    public class RfqStatisticService : AppServiceBase, IRfqStatisticService
    {
        public static List<BomDataModel> GetRfqStatisticList(BomQuery query)
        {
            var requestUrl = "https://erp-api.example/merchant/census/customerCensus/getbomstatistic";
            var requestItemUrl = "https://erp-api.example/merchant/census/customerCensus/getbomitemstatistic";
            // Only a set StartTime adds the range, and EndTime is sent exactly as given. The item
            // request also asks for page 1 with a page size of 31, so only those rows can be
            // matched.
            if (query.StartTime != null)
            {
                requestUrl += $"?query.startTime={query.StartTime}&query.endTime={query.EndTime}";
                requestItemUrl += $"?query.pageIndex=1&query.pageSize=31&query.startTime={query.StartTime}&query.endTime={query.EndTime}";
            }
            // Both responses are turned into models before any merging, so the totals and the item
            // counts come from two separate calls.
            var result = CommonUtils.DoGetRequest(requestUrl).ToModel<BaseResultModel<DataResultModel<List<BomModel>>>>();
            var result1 = CommonUtils.DoGetRequest(requestItemUrl).ToModel<BaseResultModel<DataResultModel<List<BomItemModel>>>>();
            // Newest dates come first, and the output list keeps that order.
            var bomStatisticRecords = result.Data.Records.OrderByDescending(o => o.Date);
            var rfqStatisticList = new List<BomDataModel>();
            foreach (var record in bomStatisticRecords)
            {
                BomDataModel rfqStatistic = new BomDataModel
                {
                    Date = record.Date.ToString("yyyy-MM-dd"),
                    NewCustomerMallInquiryCount = record.NewCustomerMallInquiryCount,
                    NewCustomerOtherInquiryCount = record.NewCustomerOtherInquiryCount,
                    NewCustomerInquiryCount = record.NewCustomerInquiryCount,
                    OnInquiryCount = record.OnInquiryCount,
                    OtherInquiryCount = record.OtherInquiryCount,
                    InquiryCount = record.InquiryCount,
                };
                // Rows are matched on exact Date equality, and on duplicate dates the first item
                // row wins. Where no item row matches, the four item counts keep their default
                // values.
                var itemModel = result1.Data.Records.Where(x => x.Date == record.Date).FirstOrDefault();
                if (itemModel != null)
                {
                    rfqStatistic.InquiryItemCount = itemModel.InquiryItemCount;
                    rfqStatistic.ValidInquiryItemCount = itemModel.ValidInquiryItemCount;
                    rfqStatistic.CancelInquiryItemCount = itemModel.CancelInquiryItemCount;
                    rfqStatistic.NoStockInquiryCount = itemModel.NoStockInquiryCount;
                }
                rfqStatisticList.Add(rfqStatistic);
            }
            return rfqStatisticList;
        }

        /// <summary>
        /// This method and GetNostockProductList differ only in the endpoint they call.
        /// </summary>
        public static RfqStatistic GetNostockDayStatisticList(BomQuery query)
        {
            string requestUrl = "";
            if (query.StartTime != null)
            {
                requestUrl = "https://erp-api.example/merchant/census/customerCensus/getnostockdaystatistic?query.startTime=" + query.StartTime.ToString() + "&query.endTime=" + query.EndTime.ToString();
            }
            else
            {
                requestUrl = "https://erp-api.example/merchant/census/customerCensus/getnostockdaystatistic";
            }
            var result = CommonUtils.DoGetRequest(requestUrl);
            // The body is passed on as raw text in JSONobj. No model is built from it.
            return new RfqStatistic { JSONobj = result };
        }

        public static RfqStatistic GetNostockProductList(BomQuery query)
        {
            string requestUrl = "";
            if (query.StartTime != null)
            {
                requestUrl = "https://erp-api.example/merchant/census/customerCensus/getnostockstatistic?query.startTime=" + query.StartTime.ToString() + "&query.endTime=" + query.EndTime.ToString();
            }
            else
            {
                requestUrl = "https://erp-api.example/merchant/census/customerCensus/getnostockstatistic";
            }
            var result = CommonUtils.DoGetRequest(requestUrl);
            return new RfqStatistic { JSONobj = result };
        }
    }
}
