namespace BELRIVEL.Entity.ViewModels;

public class DailyInquirieViewModel
{
    /// <summary>
    /// 统计日期 OK
    /// </summary>
    public DateTime Date { get; set; } = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));

    /// <summary>
    /// 总询盘次数 OK
    /// </summary>
    public int TotalInquiry { get; set; }

    /// <summary>
    /// OctoPart总询价次数 OK
    /// </summary>
    public int OctoPartInquiryNum { get; set; }

    /// <summary>
    /// 总询盘状态 查价 OK
    /// </summary>
    public int SeoInquiryNum { get; set; }
    /// <summary>
    /// 查价占比 OK
    /// </summary>
    public decimal SeoInquiryPer { get; set; }

    /// <summary>
    /// 报价次数 OK
    /// </summary>
    public int SeoInquiryReportNum { get; set; }
    /// <summary>
    /// 报价占比 OK
    /// </summary>
    public decimal SeoInquiryReporPer { get; set; }

    /// <summary>
    /// 订单未库存-报备次数 OK
    /// </summary>
    public decimal SeoNotInStockNum { get; set; }
    /// <summary>
    /// 订单未库存-报备占比 OK
    /// </summary>
    public decimal SeoNotInStockPer { get; set; }
    /// <summary>
    /// 付费询价次数 OK
    /// </summary>
    public int PaidInquiryNum { get; set; }
    /// <summary>
    /// 付费询价 OK
    /// </summary>
    public decimal PaidInquiryPer { get; set; }

    /// <summary>
    /// 付费询价报价次数 OK
    /// </summary>
    public int PaidInquiryReportNum { get; set; }
    /// <summary>
    /// 付费询价报价 OK
    /// </summary>
    public decimal PaidInquiryReportPer { get; set; }

    /// <summary>
    /// 报价数-少客户 OK
    /// </summary>
    public int QuotesNum { get; set; }

    /// <summary>
    /// 无库存次数-采购 OK
    /// </summary>
    public int NotInStockNum { get; set; }

    /// <summary>
    /// 付费无库存次数 OK
    /// </summary>
    public int PaidNotInStockNum { get; set; }
    /// <summary>
    /// 付费无库存占比 OK
    /// </summary>
    public decimal PaidNotInStockPer { get; set; }
}
