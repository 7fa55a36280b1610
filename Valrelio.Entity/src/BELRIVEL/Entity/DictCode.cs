namespace Valrelio.Entity;

public enum DictCode
{
    /// <summary>
    /// 文件类型
    /// </summary>
    FileType = 0,

    /// <summary>
    /// 订单状态
    /// </summary>
    OrderStatus = 1,

    /// <summary>
    /// 付款状态
    /// </summary>
    PaymentStatus = 2,

    /// <summary>
    /// 库存状态
    /// </summary>
    StockStatus = 3,

    /// <summary>
    /// 发货状态
    /// </summary>
    DeliverStatus = 4,

    /// <summary>
    /// 功能类型
    /// </summary>
    FunctionType = 5,

    /// <summary>
    /// 部门类型
    /// </summary>
    DeptType = 6,
}
