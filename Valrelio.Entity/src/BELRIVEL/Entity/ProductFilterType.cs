namespace Valrelio.Entity;

public enum ProductFilterType
{
    /// <summary>
    /// 推荐
    /// </summary>
    Featured = 0,

    /// <summary>
    /// 热销
    /// </summary>
    Hot = 1,

    /// <summary>
    /// 最新
    /// </summary>
    New = 2
}
