/*
 * Builds two daily reports from the database. The inquiry report walks through the requested date
 * range one day at a time. For each day it loads request-for-quotation referrer records, splits
 * them into SEO (Google, Bing and Valrelio referrers) and paid traffic, and joins them to BOM
 * masters by source bill ID to count quoted BOMs and sum no-stock counts. The exception report
 * loads one day's exception logs, counts them per message and labels each count with a severity.
 * Both read through the DbContext inherited from the base service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Chloe;
using static TALVARIO.Util.EnumExtension;
using TALVARIO.Util;
using TALVARIO.DB;
using Valrelio.Entity;
using TALVARIO.Log;
using Microsoft.AspNetCore.Http;
using static TALVARIO.Util.StringExt;
using Elasticsearch.Net;
using Valrelio.Entity.ViewModels;


namespace Valrelio.Domain.IService
{
    public class DailyService : AppServiceBase<DailyInquirie>, IDailyService
    {
        public async Task<List<DailyInquirieViewModel>> GetDailyInquirieAsync(DailyInquirieDto dto) 
        {

            // Missing bounds default to the current moment, so an empty request covers only a
            // window starting now.
            dto.StartTime ??= DateTime.Now;
            dto.EndTime ??= DateTime.Now;

            //1，需要构造的数据 时间，总计，seo，paid
            var data = new List<DailyInquirieViewModel>();

            // The query is not run yet, so the per-day filters below narrow it further. Adding a
            // day to the end bound takes in the whole end date.
            var recordQuery = DbContext.Query<ReferrerRecord>()
                                .Where(w => w.CreateTime >= dto.StartTime && w.CreateTime < dto.EndTime.Value.AddDays(1));

            var recordData = await recordQuery
                                .Where(w => w.Type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
                                .ToListAsync();


            // With no inquiry records anywhere in the range, an empty list comes back instead of
            // one zero row per day.
            if (recordData.Count == 0) return data;

            var boms = DbContext.Query<BomMaster>();
            // Formatting to a date string and parsing it back drops the time of day, so each day
            // window starts at midnight.
            var date = dto.StartTime.Value.ToString("yyyy-MM-dd").ToDateTime();

            var i = 0;

            // With dates at midnight, a start of 3 Mar and an end of 5 Mar give rows for 3, 4 and
            // 5 Mar, because the loop runs while the day is before 6 Mar.
            while (date.AddDays(i) < dto.EndTime.Value.AddDays(1))
            {
                var tmpDate = date.AddDays(i);

                // This runs one database query per day, covering the half-open window from this
                // midnight to the next.
                var aoResult = await recordQuery
                        .Where(w => w.Type == ReferrerRecordTypeEnum.RequestForQuotation.ToInt())
                        .Where(w => w.CreateTime >= tmpDate &&
                                    w.CreateTime < date.AddDays(i+1))
                        .ToListAsync();

                // A day without records still gets a row with only its date set, so the list has
                // one row per day once the range holds any record.
                if (aoResult.Count == 0)
                {
                    data.Add(new DailyInquirieViewModel { Date = tmpDate });
                    i++;
                    continue;
                }

                var bomNos = aoResult.Select(w => w.SourceBillID).ToList();


                if (bomNos.Count == 0)
                {
                    data.Add(new DailyInquirieViewModel { Date = tmpDate, TotalInquiry = aoResult.Count });
                    i++;
                    continue;
                }

                // Loads the BOM masters whose BMID matches any of the day's source bill IDs.
                var bmResult = await boms.Where(w => bomNos.Contains(w.BMID)).ToListAsync();

                //3,创建总览数据

                var tmp = new DailyInquirieViewModel();
                tmp.Date = tmpDate;
                tmp.TotalInquiry = aoResult.Count;
                tmp.OctoPartInquiryNum = aoResult.Where(w => w.Referrer == InquirieURL.Octopart).ToList().Count;


                //4，seo询价数据
                var seoData = aoResult.Where(w => w.Referrer == InquirieURL.Google || w.Referrer == InquirieURL.Bing || w.Referrer == InquirieURL.Valrelio).ToList();
                tmp.SeoInquiryNum = seoData.Count;
                // The total is at least one here, so no guard is needed. For example, 3 SEO
                // inquiries out of 7 give 42.857, which rounds to 42.86.
                tmp.SeoInquiryPer = Math.Round((decimal)tmp.SeoInquiryNum* 100/ (decimal)tmp.TotalInquiry, 2, MidpointRounding.AwayFromZero);

                var seobmResult = bmResult.Where(w => seoData.Select(s => s.SourceBillID).Contains(w.BMID)).ToList();
                // A BOM counts as quoted only when its status equals this exact string.
                tmp.SeoInquiryReportNum = seobmResult.Where(w => w.QuoteStatus == "已报价").ToList().Count;

                tmp.SeoNotInStockNum = seobmResult.Where(w => w.NoStockCount.HasValue).Sum(s => s.NoStockCount.Value);

                if (tmp.SeoInquiryNum > 0)
                {
                    tmp.SeoInquiryReporPer = Math.Round((decimal)tmp.SeoInquiryReportNum * 100 / (decimal)tmp.SeoInquiryNum, 2, MidpointRounding.AwayFromZero);
                    // The summed no-stock count is divided by the number of inquiries, so the
                    // result can go above 100. For example, 2 inquiries with 5 no-stock items give
                    // 250.00.
                    tmp.SeoNotInStockPer = Math.Round(tmp.SeoNotInStockNum * 100 / (decimal)tmp.SeoInquiryNum, 2, MidpointRounding.AwayFromZero);
                }
                

                //5，paid询价
                var paidData = aoResult.Except(seoData).ToList();
                // Every record not classed as SEO counts as paid, including Octopart ones.
                tmp.PaidInquiryNum = paidData.Count;
                tmp.PaidInquiryPer = Math.Round((decimal)tmp.PaidInquiryNum * 100 / (decimal)tmp.TotalInquiry, 2, MidpointRounding.AwayFromZero);

                var paidbmResult = bmResult.Where(w => paidData.Select(s => s.SourceBillID).Contains(w.BMID)).ToList();
                tmp.PaidInquiryReportNum = paidbmResult.Where(w => w.QuoteStatus == "已报价").ToList().Count;

                tmp.PaidNotInStockNum = paidbmResult.Where(w => w.NoStockCount.HasValue).Sum(s => s.NoStockCount.Value);

                if (tmp.PaidInquiryNum > 0)
                {
                    tmp.PaidInquiryReportPer = Math.Round((decimal)tmp.PaidInquiryReportNum * 100 / (decimal)tmp.PaidInquiryNum, 2, MidpointRounding.AwayFromZero);
                    tmp.PaidNotInStockPer = Math.Round((decimal)tmp.PaidNotInStockNum * 100 / (decimal)tmp.PaidInquiryNum, 2, MidpointRounding.AwayFromZero);
                }

                // These totals cover every BOM matched that day, whatever its status or referrer.
                tmp.QuotesNum = bmResult.Count;
                tmp.NotInStockNum = bmResult.Where(w => w.NoStockCount.HasValue).Sum(s => s.NoStockCount.Value);

                data.Add(tmp);
                i++;
            }

            return data;

        }

        public List<DaliyExceptionViewModel> GetDailyException(DailyExDto dto)
        {
            DateTime startDate;
            DateTime endDate;

            // Without a date, the window is today from midnight to the next midnight.
            if (!dto.Date.HasValue)
            {
                startDate = DateTime.Now.ToString("yyyy-MM-dd").ToDateTime();
                endDate = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd").ToDateTime();
            }
            else
            {
                startDate = dto.Date.Value.ToString("yyyy-MM-dd").ToDateTime();
                endDate = dto.Date.Value.AddDays(1).ToString("yyyy-MM-dd").ToDateTime();
            }

            // All logs in the window are loaded into memory, and the counting below runs there.
            var data = DbContext.Query<ExceptionLog>().
                         WhereIfNotNull(startDate, e => e.CreateTime >= startDate).
                         WhereIfNotNull(endDate, e => e.CreateTime < endDate).ToList();

            var logs = data.Select(s => s.Message).ToList();

            var list = logs.Distinct().ToList(); 

            var result = new List<DaliyExceptionViewModel>();
            list.ForEach(f =>
            {
                // Each distinct message is counted by scanning the whole list again.
                var num = data.Where(w => w.Message == f).Count();
                var t = new DaliyExceptionViewModel()
                {
                    ExName = f,
                    Num = num,
                    WarningColor = GetWarningColor(num)
                };
                result.Add(t);
            });
            return result;
        }


        /// <summary>
        /// Counts of 1–9 give "info", 10–49 "warning" and 50–99 "error". Zero and counts of 100 or
        /// more, such as 120, fall through to the empty string.
        /// </summary>
        private string GetWarningColor(int num)
        {
            if(num>0 && num < 10)
            {
                return "info";
            }
            else if(num>=10 && num< 50)
            {
                return "warning";
            }
            else if(num >= 50 && num < 100)
            {
                return "error";
            }
            else
            {
                return "";
            }
        }
    }
}
