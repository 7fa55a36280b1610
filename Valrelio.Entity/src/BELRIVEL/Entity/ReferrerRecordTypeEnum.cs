namespace Valrelio.Entity;

public enum ReferrerRecordTypeEnum
{
    /// <summary>
    /// 注册
    /// </summary>
    Register = 1,

    /// <summary>
    /// 询盘
    /// </summary>
    RequestForQuotation = 2,

    /// <summary>
    /// 快速下单
    /// </summary>
    QuicklySalesOrder = 3,

    /// <summary>
    /// 普通下单
    /// </summary>
    SalesOrder = 4,

    Invalid = 5
}
