using BELRIVEL.Util;

namespace BELRIVEL.Entity.Dtos;

/// <summary>
/// 数据同步日志
/// </summary>
public class DataSyncLogDto
{
    public int ID { get; set; }

    /// <summary>
    /// 函数名
    /// </summary>
    public string MethodName { get; set; } = string.Empty;

    /// <summary>
    /// 数据类型
    /// </summary>
    public int DataType { get; set; }

    /// <summary>
    /// 状态 0:异常1:正常
    /// </summary>
    public int State { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int CountNum { get; set; }

    /// <summary>
    /// 订单id
    /// </summary>
    public Guid OrderId { get; set; }

    /// <summary>
    /// 类型名
    /// </summary>
    public string DataTypeName { get; set; } = string.Empty;

    /// <summary>
    /// 订单编码
    /// </summary>
    public string OrderNo { get; set; }

    /// <summary>
    /// 请求结果信息
    /// </summary>
    public string ResultMsg { get; set; } = string.Empty;

    /// <summary>
    /// 创建日期
    /// </summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;

    
    public DateTime UpdateTime { get; set; }


}
