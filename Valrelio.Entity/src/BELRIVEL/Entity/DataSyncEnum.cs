using System.ComponentModel;

namespace Valrelio.Entity;

public enum DataSyncEnum
{
    None = 0,

    /// <summary>
    /// 支付同步
    /// </summary>
    [Description("支付同步")]
    Payment = 1,

    /// <summary>
    /// 订单同步
    /// </summary>
    [Description("订单同步")]
    Order = 2,

    /// <summary>
    /// 询盘同步
    /// </summary>
    [Description("询盘同步")]
    RFQ = 3,
}
