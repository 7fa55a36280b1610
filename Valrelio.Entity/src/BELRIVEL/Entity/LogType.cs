namespace BELRIVEL.Entity;

public enum LogType
{
    /// <summary>
    /// 其他
    /// </summary>
    Other = 0,

    /// <summary>
    /// 登录
    /// </summary>
    Login = 1,

    /// <summary>
    /// 退出
    /// </summary>
    Exit = 2,

    /// <summary>
    /// 访问
    /// </summary>
    Visit = 3,

    /// <summary>
    /// 新增
    /// </summary>
    Create = 4,

    /// <summary>
    /// 删除
    /// </summary>
    Delete = 5,

    /// <summary>
    /// 修改
    /// </summary>
    Update = 6,

    /// <summary>
    /// 异常
    /// </summary>
    Exception = 7
}
