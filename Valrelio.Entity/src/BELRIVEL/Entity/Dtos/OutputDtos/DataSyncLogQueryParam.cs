using BELRIVEL.RESTful;

namespace BELRIVEL.Entity.Dtos.OutputDtos;

public class DataSyncLogQueryParam : BaseQuery
{
    /// <summary>
    /// 状态
    /// </summary>
    public int? State { get; set; }

    /// <summary>
    /// 数据类型
    /// </summary>
    public DataSyncEnum? DataType { get; set; }
}
