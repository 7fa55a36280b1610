namespace Valrelio.Entity;

public enum TaskStatus
{
    /// <summary>
    /// 暂停
    /// </summary>
    Stop = 0,

    /// <summary>
    /// 运行
    /// </summary>
    Run = 1,

    /// <summary>
    /// 执行中
    /// </summary>
    Executing = 2,
}
