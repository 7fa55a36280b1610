namespace BELRIVEL.Entity;

public enum IPLevelEnum
{
    /// <summary>
    /// 白名单
    /// </summary>
    White = 1,

    /// <summary>
    /// 黑名单
    /// </summary>
    Black = 2,

    /// <summary>
    /// 其它
    /// </summary>
    Other = 3
}
