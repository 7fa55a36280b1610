namespace Valrelio.Entity;

public enum Currency : int
{
    /// <summary>
    /// 中国人民币
    /// </summary>
    CNY = 0,

    /// <summary>
    /// 美元
    /// </summary>
    USD = 1,

    /// <summary>
    /// 欧元
    /// </summary>
    EUR = 2,

    /// <summary>
    /// 日元 Yen
    /// </summary>
    JPY = 3,

    /// <summary>
    /// 韩元
    /// </summary>
    KRW = 4
}
