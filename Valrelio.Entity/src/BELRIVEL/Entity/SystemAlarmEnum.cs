using System.ComponentModel;

namespace Valrelio.Entity;

public enum SystemAlarmEnum
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    None = 0,
    /// <summary>
    /// 商城
    /// </summary>
    [Description("商城")]
    Store = 1,
    /// <summary>
    /// 业务后台
    /// </summary>
    [Description("后台")]
    Admin = 2
}
