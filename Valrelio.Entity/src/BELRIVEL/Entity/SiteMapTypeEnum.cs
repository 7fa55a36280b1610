using System.ComponentModel;

namespace Valrelio.Entity;

/// <summary>
/// SiteMap类型
/// </summary>
public enum SiteMapTypeEnum
{
    /// <summary>
    /// 分类
    /// </summary>
    [Description("分类")]
    Category = 1,

    /// <summary>
    /// 品牌
    /// </summary>
    [Description("品牌/厂商")]
    Manufacturer = 2,

    /// <summary>
    /// 产品
    /// </summary>
    [Description("产品详情")]
    ProductDetail = 3,

    /// <summary>
    /// 产品描述
    /// </summary>
    [Description("产品描述")]
    ProductDescription = 4,

    /// <summary>
    /// 文章
    /// </summary>
    [Description("博客文章")]
    BlogArticle = 5,

    /// <summary>
    /// 产品对比
    /// </summary>
    [Description("产品对比")]
    ProductCompare = 6,
}
