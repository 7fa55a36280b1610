using System.ComponentModel;

namespace Valrelio.Entity;

public enum HttpRouteEnum
{
    /// <summary>
    /// 用户注册
    /// </summary>
    [Description("用户注册")]
    Register = 1,

    /// <summary>
    /// 询价下单
    /// </summary>
    [Description("询价下单")]
    Inquiry = 2,

    /// <summary>
    /// 普通下单
    /// </summary>
    [Description("普通下单")]
    Ordinary = 3,

    /// <summary>
    /// 快速下单
    /// </summary>
    [Description("快速下单")]
    Quickly = 4
}
