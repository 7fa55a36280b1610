namespace BELRIVEL.Entity;

public class ReportBaseViewModel<T>
{
    /// <summary>
    /// 报表名称
    /// </summary>
    public string ReportName { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public T Data { get; set; }

    /// <summary>
    /// 总数
    /// </summary>
    public int Total { get; set; }
}
