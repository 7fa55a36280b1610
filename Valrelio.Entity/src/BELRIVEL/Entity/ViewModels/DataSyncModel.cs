namespace BELRIVEL.Entity.ViewModels;

public class DataSyncModel
{
    /// <summary>
    /// 请求类型
    /// </summary>
    public int RequestType { get; set; }

    /// <summary>
    /// 签名
    /// </summary>
    public string Sign { get; set; } = string.Empty;

    public string TimeSpan { get; set; } = string.Empty;

    /// <summary>
    /// 请求类型名
    /// </summary>
    public string RequestTypeName { get; set; } = string.Empty;

    /// <summary>
    /// 数据
    /// </summary>
    public string Data { get; set; } = string.Empty;
}
