using System.ComponentModel;

namespace Valrelio.Entity;

public enum AIProductDescriptionEnum
{
    /// <summary>
    /// 未更新
    /// </summary>
    [Description("未更新")] 
    NotUpdate = 0,

    /// <summary>
    /// 已推送至数据中心
    /// </summary>
    [Description("已推送至数据中心")]
    Pushed = 1,

    /// <summary>
    /// 已拉取更新
    /// </summary>
    [Description("已拉取更新")]
    PulledAndUpdated = 2

}
