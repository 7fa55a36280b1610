using System;

namespace BELRIVEL.Entity;

/// <summary>
/// 因为JAKTW和JAKMS部署在同一台服务器上，且MSSQL不支持跨库事务，使用redis pub/sub来辅助解决此问题。
/// </summary>
public class RFQSyncDataModel
{
    /// <summary>
    /// 保存token
    /// </summary>
    public string Sign { get; set; } = string.Empty;
    /// <summary>
    /// 用于jaktw生成PO号
    /// </summary>
    public Guid? OrderID { get; set; }
    /// <summary>
    /// 客户登录数据
    /// </summary>
    public CustomerDataModel CustomerData { get; set; } = new CustomerDataModel();
    /// <summary>
    /// 操作记录
    /// </summary>
    public MsgLogDto MsgLog { get; set; } = new MsgLogDto();
}
