namespace BELRIVEL.Entity;

public enum ArticleType
{
    /// <summary>
    /// 博客
    /// </summary>
    Blog = 0,

    /// <summary>
    /// 新闻
    /// </summary>
    News = 1,

    /// <summary>
    /// 解决方案
    /// </summary>
    Solution = 2,
    /// <summary>
    /// 帮助
    /// </summary>
    Help = 3,

    /// <summary>
    /// 趋势
    /// </summary>
    Trends = 4,

    /// <summary>
    /// 自定义
    /// </summary>
    Custom = 5,
    /// <summary>
    /// 聚焦 产品详情自定义静态化页面
    /// </summary>
    Subject = 6
}
