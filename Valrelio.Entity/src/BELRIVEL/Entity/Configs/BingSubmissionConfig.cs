namespace BELRIVEL.Entity.Configs;

/// <summary>
/// Bing提交配置
/// </summary>
public  class BingSubmissionConfig
{
    /// <summary>
    ///  host
    /// </summary>
    public string Host { get; set; }
    /// <summary>
    /// apiKey
    /// </summary>
    public string ApiKey { get; set; }
}
