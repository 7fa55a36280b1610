using System.ComponentModel;

namespace BELRIVEL.Entity;

/// <summary>
/// 聊天消息类型
/// </summary>
public enum ChatMsgTypeEnum
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    None = 0,

    /// <summary>
    /// 询盘
    /// </summary>
    [Description("询盘")]
    Inquiry = 1,

    /// <summary>
    /// 普通下单
    /// </summary>
    [Description("普通下单")]
    Ordinary = 2,

    /// <summary>
    /// 快速下单
    /// </summary>
    [Description("快速下单")]
    Quick = 3,

    /// <summary>
    /// 订单支付
    /// </summary>
    [Description("订单支付")]
    PayMent = 4
}
