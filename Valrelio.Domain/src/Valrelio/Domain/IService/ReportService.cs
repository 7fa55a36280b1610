/*
 * Builds summary reports from imported inquiry and online-order rows, and fetches stored
 * sales-analysis snapshots. Each report entry point loads the rows whose TimeDate falls in an
 * inclusive date range. It then passes that one in-memory list to three private builders, which
 * filter, group and count it into a ReportBaseViewModel holding a name, a total and per-group
 * percentages. The two import methods read the first uploaded spreadsheet from the current
 * request, map each data row to an entity, delete stored rows that share any imported MonthDate,
 * and insert the new rows.
 */
using Elasticsearch.Net;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using KellermanSoftware.CompareNetObjects;
using Microsoft.AspNetCore.Http;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain.IService;

/// <summary>
/// Declares no fields, so every call reads fresh data through the inherited DbContext and
/// HttpContextBase.
/// </summary>
public class ReportService : AppServiceBase, IReportService
{

    #region 统计报表

    /// <summary>
    /// 询盘统计表
    /// </summary>
    /// <returns></returns>
    public async Task<InquiryViewModel> InquiryReport(ReportDateDto dto)
    {
        InquiryViewModel viewModel = new InquiryViewModel();

        // GetInquiryData throws before querying when either bound is missing, so an empty list
        // here means the range matched no rows.
        List<Inquiry>? sourceData = await GetInquiryData(dto);

        if (sourceData == null || !sourceData.Any())
        {
            // With no rows, the three report properties keep whatever InquiryViewModel initializes
            // them to, rather than becoming empty reports with Total 0.
            return viewModel;
        }

        //询盘来源统计
        viewModel.SourceReport = SourceInquiry(sourceData);
        //询盘无货统计
        viewModel.OutStockReport = OutStock(sourceData);
        //询盘作废统计
        viewModel.NullifyReport = Nullify(sourceData);

        return viewModel;
    }

    /// <summary>
    /// 获取询盘数据
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private async Task<List<Inquiry>?> GetInquiryData(ReportDateDto dto)
    {

        if (!dto.StartTime.HasValue)
        {
            throw new Exception("请输入开始时间");
        }

        if (!dto.EndTime.HasValue)
        {
            throw new Exception("请输入结束时间");
        }

        // Both bounds are inclusive, so a row stamped exactly at EndTime is counted. The trailing
        // ?? new() makes sure a list, not null, is returned from here.
        var result = await DbContext.Query<Inquiry>().Where(w => w.TimeDate >= dto.StartTime && w.TimeDate <= dto.EndTime).ToListAsync() ?? new();

        return result;
    }

    /// <summary>
    /// 询盘来源报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<SourceInquiryModel>> SourceInquiry(List<Inquiry> sourceData)
    {
        var result = new ReportBaseViewModel<List<SourceInquiryModel>>
        {
            ReportName = "询盘来源报表",
            Total = sourceData.Count
        };

        // Percent multiplies the group count by 100 as an int, divides by the total as a decimal,
        // and rounds to two places using Math.Round's default midpoint-to-even rule. For example,
        // 3 of 7 rows gives 300 / 7 = 42.857…, shown as "42.86%". Each OrderBy re-sorts the whole
        // sequence, and LINQ's OrderBy is stable. So the final list is ordered by Channel, with
        // ties left in CustomerLevel order and then Source order.
        List<SourceInquiryModel> allList = sourceData.GroupBy(x => new { x.Source, x.CustomerLevel, x.Channel })
         .Select(g => new SourceInquiryModel()
         {
             Source = g.Key.Source,
             CustomerLevel = g.Key.CustomerLevel,
             Channel = g.Key.Channel,
             Count = g.Count(),
             Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
         }).OrderBy(o => o.Source)
         .OrderBy(o => o.CustomerLevel)
         .OrderBy(o => o.Channel)
         .ToList();

        result.Data = allList;

        return result;

    }


    /// <summary>
    /// 询盘无货报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<OutStockModel>> OutStock(List<Inquiry> sourceData)
    {
        var result = new ReportBaseViewModel<List<OutStockModel>>
        {
            ReportName = "询盘无货报表"
        };

        // Only rows whose CheckState is exactly "无货" are kept. String == is ordinal and
        // case-sensitive, so a cell with extra spaces is left out.
        sourceData = sourceData.Where(w => w.CheckState == "无货").ToList();

        // Total and every Percent below are relative to the filtered rows, not to all inquiries in
        // the range. If no row matches, GroupBy yields no groups, so the division never runs with
        // a zero total.
        result.Total = sourceData.Count;

        // The second OrderBy becomes the primary key, so rows end up ordered by Channel, with ties
        // in Source order.
        List<OutStockModel> allList = sourceData.GroupBy(x => new { x.Source, x.Channel })
        .Select(g => new OutStockModel()
        {
            Source = g.Key.Source,
            Channel = g.Key.Channel,
            Count = g.Count(),
            Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
        }).OrderBy(o => o.Source)
        .OrderBy(o => o.Channel)
        .ToList();

        result.Data = allList;

        return result;

    }

    /// <summary>
    /// 询盘作废报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<NullifyModel>> Nullify(List<Inquiry> sourceData)
    {
        var result = new ReportBaseViewModel<List<NullifyModel>>
        {
            ReportName = "询盘作废报表"
        };

        // Same pattern keyed on IsNullify equal to "是". NullifyReason is part of the grouping key,
        // so one source and channel can give several rows, one per reason, each a share of the
        // voided count only.
        sourceData = sourceData.Where(w => w.IsNullify == "是").ToList();

        result.Total = sourceData.Count;

        List<NullifyModel> allList = sourceData.GroupBy(x => new { x.Source, x.Channel, x.NullifyReason })
        .Select(g => new NullifyModel()
        {
            Source = g.Key.Source,
            Channel = g.Key.Channel,
            NullifyReason = g.Key.NullifyReason,
            Count = g.Count(),
            Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
        }).OrderBy(o => o.Source)
        .OrderBy(o => o.Channel)
        .ToList();

        result.Data = allList;

        return result;

    }

    /// <summary>
    /// 导入询盘数据
    /// </summary>
    /// <returns></returns>
    public async Task<string> ImportInquiry()
    {

        // Only the first uploaded form file is read. A missing file throws outside the try, so
        // that message reaches the caller unchanged.
        var files = HttpContextBase.Current.Request.Form.Files;

        IFormFile file = files.FirstOrDefault() ?? throw new Exception("请选择文件导入");

        try
        {
            using var stream = file.OpenReadStream();
            // XSSFWorkbook reads the .xlsx format, and only the first sheet is imported.
            var xssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(stream);
            var sheet = xssfworkbook.GetSheetAt(0);

            List<Inquiry> entities = new List<Inquiry>();

            //从第2行开始读取，索引：1开始
            for (int i = 1; i <= sheet.LastRowNum; i++)
            {
                // Row index 0 is treated as a header and skipped. GetRow returns null for rows
                // with no stored cells, and those are skipped instead of producing blank entities.
                var row = sheet.GetRow(i);
                if (row != null)
                {
                    entities.Add(new Inquiry
                    {
                        MonthDate = row.GetCell(0) == null ? "" : row.GetCell(0).StringCellValue,
                        TimeDate = DateTime.Parse(row.GetCell(1).DateCellValue.Value.ToString("yyyy-MM-dd HH:mm:ss")),
                        IsFirst = row.GetCell(2) == null ? "" : row.GetCell(2).StringCellValue,
                        Source = row.GetCell(3) == null ? "" : row.GetCell(3).StringCellValue,
                        IsNullify = row.GetCell(4) == null ? "" : row.GetCell(4).StringCellValue,
                        NullifyReason = row.GetCell(5) == null ? "" : row.GetCell(5).StringCellValue,
                        Channel = row.GetCell(6) == null ? "" : row.GetCell(6).StringCellValue.RemoveIgnoreCase("www.", ".com"),
                        CustomerLevel = row.GetCell(7) == null ? "" : row.GetCell(7).StringCellValue,
                        CheckState = row.GetCell(8) == null ? "" : row.GetCell(8).StringCellValue,
                        SaleState = row.GetCell(9) == null ? "" : row.GetCell(9).StringCellValue,
                    });
                }
            }

            // 查询当月的记录
            var dates = entities.Select(s => s.MonthDate).Distinct().ToList();

            // Stored rows whose MonthDate equals any MonthDate in the upload are deleted first, so
            // re-importing a month replaces it instead of duplicating it. Months not present in
            // the upload are untouched. A blank MonthDate cell yields "", which also matches and
            // deletes stored rows with an empty MonthDate.
            await DbContext.DeleteAsync<Inquiry>(o => dates.Contains(o.MonthDate));

            await DbContext.InsertRangeAsync(entities);

            return "导入成功";
        }
        catch (Exception)
        {
            // Any failure inside the try, including a bad cell in a single row, is replaced by
            // this generic message, and the original exception is not attached.
            throw new Exception("数据导入错误");
        }

    }
    #endregion


    #region 订单统计表

    /// <summary>
    /// 订单统计表
    /// </summary>
    /// <returns></returns>
    public async Task<OnlineOrderViewModel> OnlineOrderReport(ReportDateDto dto)
    {
        OnlineOrderViewModel viewModel = new OnlineOrderViewModel();

        //查询源数据
        List<OnlineOrder>? sourceData = await GetOnlineOrderData(dto);

        // As with inquiries, no rows leaves the three report properties at their initial values.
        if (sourceData == null || !sourceData.Any())
        {
            return viewModel;
        }

        //订单来源统计
        viewModel.SourceReport = SourceOnlineOrder(sourceData);
        //订单取消统计表
        viewModel.CancleReport = CancelOnlineOrder(sourceData);
        //订单退款统计
        viewModel.RefundReport = RefundOnlineOrder(sourceData);

        return viewModel;
    }

    /// <summary>
    /// 获取订单数据
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private async Task<List<OnlineOrder>?> GetOnlineOrderData(ReportDateDto dto)
    {

        if (!dto.StartTime.HasValue)
        {
            throw new Exception("请输入开始时间");
        }

        if (!dto.EndTime.HasValue)
        {
            throw new Exception("请输入结束时间");
        }

        // Inclusive bounds on TimeDate, the same as the inquiry query.
        var result = await DbContext.Query<OnlineOrder>().Where(w => w.TimeDate >= dto.StartTime && w.TimeDate <= dto.EndTime).ToListAsync() ?? new();

        return result;
    }

    /// <summary>
    /// 订单来源报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<SourceOnlineOrderModel>> SourceOnlineOrder(List<OnlineOrder> sourceData)
    {
        var result = new ReportBaseViewModel<List<SourceOnlineOrderModel>>
        {
            ReportName = "订单来源报表",
            Total = sourceData.Count
        };

        // Percent works as in the inquiry source report: 1 of 3 orders gives 100 / 3 = 33.333…,
        // shown as "33.33%". Because each OrderBy replaces the previous primary key, the final
        // order is CustomerLevel, with ties in Channel order and then OrderType order.
        List<SourceOnlineOrderModel> allList = sourceData.GroupBy(x => new { x.OrderType, x.Channel, x.CustomerLevel })
         .Select(g => new SourceOnlineOrderModel()
         {
             OrderType = g.Key.OrderType,
             Channel = g.Key.Channel,
             CustomerLevel = g.Key.CustomerLevel,
             Count = g.Count(),
             Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
         }).OrderBy(o => o.OrderType)
         .OrderBy(o => o.Channel)
         .OrderBy(o => o.CustomerLevel)
         .ToList();

        result.Data = allList;

        return result;

    }


    /// <summary>
    /// 订单取消报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<CancleOnlineOrder>> CancelOnlineOrder(List<OnlineOrder> sourceData)
    {
        var result = new ReportBaseViewModel<List<CancleOnlineOrder>>
        {
            ReportName = "订单取消报表"
        };

        // Only rows whose IsCancel is exactly "订单已取消" are kept, and Percent uses the cancelled
        // count as its denominator. The final order is CancelReason first, then CustomerLevel,
        // Channel and OrderType for ties.
        sourceData = sourceData.Where(w => w.IsCancel == "订单已取消").ToList();
        result.Total = sourceData.Count;

        List<CancleOnlineOrder> allList = sourceData.GroupBy(x => new { x.OrderType, x.Channel, x.CustomerLevel, x.CancelReason })
        .Select(g => new CancleOnlineOrder()
        {
            OrderType = g.Key.OrderType,
            Channel = g.Key.Channel,
            CustomerLevel = g.Key.CustomerLevel,
            CancelReason = g.Key.CancelReason,
            Count = g.Count(),
            Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
        }).OrderBy(o => o.OrderType)
        .OrderBy(o => o.Channel)
        .OrderBy(o => o.CustomerLevel)
        .OrderBy(o => o.CancelReason)
        .ToList();

        result.Data = allList;

        return result;

    }

    /// <summary>
    /// 订单退款报表
    /// </summary>
    /// <param name="sourceData"></param>
    /// <returns></returns>
    private ReportBaseViewModel<List<RefundOnlineOrder>> RefundOnlineOrder(List<OnlineOrder> sourceData)
    {
        var result = new ReportBaseViewModel<List<RefundOnlineOrder>>
        {
            ReportName = "订单退款报表"
        };

        // Only rows whose IsRefund is exactly "是" are kept. RefundRemark is not part of the
        // grouping key, so different remarks never split a group.
        sourceData = sourceData.Where(w => w.IsRefund == "是").ToList();
        result.Total = sourceData.Count;

        List<RefundOnlineOrder> allList = sourceData.GroupBy(x => new { x.OrderType, x.Channel, x.CustomerLevel, x.RefundReason })
        .Select(g => new RefundOnlineOrder()
        {
            OrderType = g.Key.OrderType,
            Channel = g.Key.Channel,
            CustomerLevel = g.Key.CustomerLevel,
            RefundReason = g.Key.RefundReason,
            Count = g.Count(),
            Percent = $"{Math.Round(g.Count() * 100 / (decimal)sourceData.Count, 2)}%"
        }).OrderBy(o => o.OrderType)
        .OrderBy(o => o.Channel)
        .OrderBy(o => o.CustomerLevel)
        .OrderBy(o => o.RefundReason)
        .ToList();

        result.Data = allList;

        return result;

    }

    /// <summary>
    /// 导入订单数据
    /// </summary>
    /// <returns></returns>
    public async Task<string> ImportOnlineOrder()
    {

        // Follows the same flow as ImportInquiry: first file, first sheet, header row skipped,
        // then delete matching MonthDate rows and insert.
        var files = HttpContextBase.Current.Request.Form.Files;

        IFormFile file = files.FirstOrDefault() ?? throw new Exception("请选择文件导入");

        try
        {
            using var stream = file.OpenReadStream();
            var xssfworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(stream);
            var sheet = xssfworkbook.GetSheetAt(0);

            List<OnlineOrder> entities = new List<OnlineOrder>();

            //从第2行开始读取，索引：1开始
            for (int i = 1; i <= sheet.LastRowNum; i++)
            {
                var row = sheet.GetRow(i);
                if (row != null)
                {
                    entities.Add(new OnlineOrder
                    {
                        MonthDate = row.GetCell(0) == null ? "" : row.GetCell(0).StringCellValue,
                        TimeDate = DateTime.Parse(row.GetCell(1).DateCellValue.Value.ToString("yyyy-MM-dd HH:mm:ss")),
                        OrderType = row.GetCell(2) == null ? "" : row.GetCell(2).StringCellValue,
                        IsFirst = row.GetCell(3) == null ? "" : row.GetCell(3).StringCellValue,
                        IsNullify = row.GetCell(4) == null ? "" : row.GetCell(4).StringCellValue,
                        Channel = row.GetCell(5) == null ? "" : row.GetCell(5).StringCellValue.RemoveIgnoreCase("www.", ".com"),
                        CustomerLevel = row.GetCell(6) == null ? "" : row.GetCell(6).StringCellValue,
                        IsCancel = row.GetCell(7) == null ? "" : row.GetCell(7).StringCellValue,
                        CancelReason = row.GetCell(8) == null ? "" : row.GetCell(8).StringCellValue,
                        IsRefund = row.GetCell(9) == null ? "" : row.GetCell(9).StringCellValue,
                        RefundReason = row.GetCell(10) == null ? "" : row.GetCell(10).StringCellValue,
                        RefundRemark = row.GetCell(11) == null ? "" : row.GetCell(11).StringCellValue,
                    });
                }
            }

            // 查询当月的记录
            var dates = entities.Select(s => s.MonthDate).Distinct().ToList();

            await DbContext.DeleteAsync<OnlineOrder>(o => dates.Contains(o.MonthDate));

            await DbContext.InsertRangeAsync(entities);

            return "导入成功";
        }
        catch (Exception)
        {
            throw new Exception("数据导入错误");
        }

    }
    #endregion


    #region 销售分析报表

    /// <summary>
    /// 获取销售分析报表数据
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    /// <exception cref="Warning"></exception>
    public async Task<SalesAnalysisData> GetSalesAnalysisReport(SalesAnalysisReportDto dto)
    {
        // Type 0 limits Num to weeks 1–54 and Type 1 limits it to months 1–12. Any other Type
        // skips range checks and goes straight to the query.
        if (dto.Type == 0)
        {
            if (dto.Num < 1 || dto.Num > 54)
            {
                throw new Warning("周范围1-54");
            }
        }
        if (dto.Type == 1)
        {
            if (dto.Num < 1 || dto.Num > 12)
            {
                throw new Warning("月范围1-12");
            }
        }

        // The query has no ordering, so if several rows share Type and Num, which one is returned
        // depends on the database.
        var result = await DbContext.Query<SalesAnalysisReport>().FirstOrDefaultAsync(x => x.Type == dto.Type && x.Num == dto.Num);

        if (result == null)
        {
            // When no snapshot exists, DataList is an empty list and StartDate and EndDate keep
            // their default values.
            return new SalesAnalysisData { DataList = new List<SalesDataModel>() };
        }

        return new SalesAnalysisData
        {
            StartDate = result.StartDate,
            EndDate = result.EndDate,
            DataList = JsonHelper.ToModel<List<SalesDataModel>>(result.SalesData)
        };
    }

    #endregion

}
