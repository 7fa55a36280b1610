using System.ComponentModel;

namespace BELRIVEL.Entity;

/// <summary>
/// Job Enum
/// </summary>
public enum JobEnum
{
    /// <summary>
    /// 过期失效的Offer价格
    /// </summary>
    [Description("设置个性化价格过期")]
    DisableObsoletePrice = 1,

    /// <summary>
    /// Bing请求
    /// </summary>
    [Description("提交Bing请求数据")]
    BingSubmission = 2,
}
