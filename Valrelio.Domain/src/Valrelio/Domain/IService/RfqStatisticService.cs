/*
 * Builds daily quotation-request statistics and no-stock reports from an external statistics API
 * over HTTP GET. GetRfqStatisticList makes two requests, one for daily request totals and one for
 * daily line-item totals. It joins them by date into one list, newest first. The two no-stock
 * methods choose a URL by whether a start time is given and return the response body unparsed.
 */
using Valrelio.Entity;

namespace Valrelio.Domain.IService
{
    public class RfqStatisticService : AppServiceBase, IRfqStatisticService
    {
        /// <summary>
        /// 数据统计
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<BomDataModel> GetRfqStatisticList(BomQuery query)
        {
            string url = "https://api.erp.example/merchant/census/customerCensus/getbomstatistic";
            string url2 = "https://api.erp.example/merchant/census/customerCensus/getbomitemstatistic";

            // The time range is appended only when StartTime is set, and EndTime is then sent as
            // given. Without StartTime both endpoints are called with no query string.
            if (query.StartTime != null)
            {
                url += $"?query.startTime={query.StartTime}&query.endTime={query.EndTime}";
                // Only the first page of 31 item records is requested, so with a range item totals
                // can join to at most 31 dates.
                url2 += $"?query.pageIndex=1&query.pageSize=31&query.startTime={query.StartTime}&query.endTime={query.EndTime}";
            }

            // Any null along the chain leaves the list null, and the loop then yields an empty
            // result. This covers a response that does not parse, or one with no Data or Records.
            var rfqStatisticList = JsonHelper.ToModel<BaseResultModel<DataResultModel<List<BomModel>>>>(CommonUtils.DoGetRequest(url))?.Data?.Records?.OrderByDescending(o => o.Date);

            var res = new List<BomDataModel>();
            // Item totals are fetched once and searched per date rather than requested once per
            // day.
            var rfqItemCount = JsonHelper.ToModel<BaseResultModel<DataResultModel<List<BomItemModel>>>>(CommonUtils.DoGetRequest(url2));
            foreach (var record in rfqStatisticList ?? Enumerable.Empty<BomModel>())
            {
                var rfqStatistic = new BomDataModel
                {
                    Date = record.Date.ToString("yyyy-MM-dd"),
                    NewCustomerMallInquiryCount = record.NewCustomerMallInquiryCount,
                    NewCustomerOtherInquiryCount = record.NewCustomerOtherInquiryCount,
                    NewCustomerInquiryCount = record.NewCustomerInquiryCount,
                    OnInquiryCount = record.OnInquiryCount,
                    OtherInquiryCount = record.OtherInquiryCount,
                    InquiryCount = record.InquiryCount
                };
                // Dates must be exactly equal and the first match wins. A day with no item record
                // keeps the four item counts at their defaults.
                var BomItem = rfqItemCount?.Data?.Records?.FirstOrDefault(x => x.Date == record.Date);
                if (BomItem != null)
                {
                    rfqStatistic.InquiryItemCount = BomItem.InquiryItemCount;
                    rfqStatistic.ValidInquiryItemCount = BomItem.ValidInquiryItemCount;
                    rfqStatistic.CancelInquiryItemCount = BomItem.CancelInquiryItemCount;
                    rfqStatistic.NoStockInquiryCount = BomItem.NoStockInquiryCount;
                }

                res.Add(rfqStatistic);
            }

            return res;
        }

        /// <summary>
        /// 无货日统计
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static ErpRfqStatistic GetNostockDayStatisticList(BomQuery query)
        {
            // Both branches call the same endpoint and differ only in whether the time range is
            // appended.
            string url = "";
            if (query.StartTime != null)
            {
                url = "https://api.erp.example/merchant/census/customerCensus/getnostockdaystatistic?query.startTime=" + query.StartTime.ToString() + "&query.endTime=" + query.EndTime.ToString();
            }
            else
            {
                url = "https://api.erp.example/merchant/census/customerCensus/getnostockdaystatistic";
            }
            string Nostock = CommonUtils.DoGetRequest(url);

            // The body is stored as raw JSON, so the caller must parse it, and an empty or error
            // body passes through unchanged.
            return new ErpRfqStatistic { JSONobj = Nostock };
        }

        /// <summary>
        /// 无货产品统计
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static ErpRfqStatistic GetNostockProductList(BomQuery query)
        {
            string url = "";
            if (query.StartTime != null)
            {
                url = "https://api.erp.example/merchant/census/customerCensus/getnostockstatistic?query.startTime=" + query.StartTime.ToString() + "&query.endTime=" + query.EndTime.ToString();
            }
            else
            {
                url = "https://api.erp.example/merchant/census/customerCensus/getnostockstatistic";
            }
            string Nostock = CommonUtils.DoGetRequest(url);

            // As with the no-stock day report, the raw response text is returned without parsing.
            return new ErpRfqStatistic { JSONobj = Nostock };
        }

    }
}
