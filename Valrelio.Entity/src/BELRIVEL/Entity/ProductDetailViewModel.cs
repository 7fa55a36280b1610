/*
 * Gathers one product's detail data: the product itself, its attributes, files and pictures,
 * category, comments, SEO map and description, FAQs, many lists of other products, and comparison
 * entries. ProductCompareModels extends ProductEx with links, an image and CompareAttributeModel
 * name/value rows, and the detail model holds a list of them.
 */
using BELRIVEL.Entity.Models;
namespace BELRIVEL.Entity;

/// <summary>
/// Every list declared below as a public field starts as an empty list, so callers can append to it
/// without a null check. The properties above them have no initializer.
/// </summary>
public class ProductDetailViewModel
{
    public ProductEx Product { get; set; }

    /// <summary>
    /// AttributeList, PdfList, GroupList and PicList have no initializer and are null until they
    /// are assigned, as are the single objects PdfObj, Category, CommentResult, TDKMap and
    /// ProductDescription.
    /// </summary>
    public List<AttributeOutputDto> AttributeList { get; set; }
    public string FileNames { get; set; }
    public List<FileLink> PdfList { get; set; }
    public List<FileGroup> GroupList { get; set; }
    public List<string> PicList { get; set; }
    public FileLink PdfObj { get; set; }
    public CategoryOutputDto Category { get; set; }

    public CommentSearchViewModel CommentResult { get; set; }

    /// <summary>
    /// 域名前缀
    /// </summary>
    public string Prefix { get; set; }

    /// <summary>
    /// 重定向地址
    /// </summary>
    public string RedirectUrl { get; set; }

    public TDKMap TDKMap { get; set; }
    public ProductDescription ProductDescription { get; set; }
    /// <summary>
    /// 相关分类
    /// </summary>
    public List<CategoryOutputDto> RelatedCategoryList { get; set; }

    /// <summary>
    /// FAQ
    /// </summary>
    public List<FAQ> FAQList = new List<FAQ>();

    /// <summary>
    /// 经常购买在一起的产品
    /// </summary>
    public List<ProductEx> BoughtTogetherProductList = new List<ProductEx>();

    /// <summary>
    /// Hot Sales
    /// </summary>
    public List<ProductEx> HotSalesProductList = new List<ProductEx>();
    /// <summary>
    /// New
    /// </summary>
    public List<ProductEx> NewProductList = new List<ProductEx>();
    /// <summary>
    /// 相关的商品
    /// </summary>
    public List<ProductEx> RelatedProductList = new List<ProductEx>();

    /// <summary>
    /// 替代产品
    /// </summary>
    public List<ProductEx> AlternateProductList = new List<ProductEx>();
    /// <summary>
    /// 此商品的客户也查看过
    /// </summary>
    public List<ProductEx> CustomerViewedProductList = new List<ProductEx>();
    /// <summary>
    /// 此商品的客户也购买过
    /// </summary>
    public List<ProductEx> CustomerPurchasedProductList = new List<ProductEx>();

    /// <summary>
    /// 最近查看
    /// </summary>
    public List<ProductEx> RecentlyViewedProductList = new List<ProductEx>();

    /// <summary>
    /// 热门搜素
    /// </summary>
    public List<PopularSearchODto> PopularSearchList = new List<PopularSearchODto>();

    /// <summary>
    /// 精选品牌
    /// </summary>
    public List<ManufacturerEx> FeaturedBrandList = new List<ManufacturerEx>();
    /// <summary>
    /// 关键词相关产品
    /// </summary>
    public List<ProductEx> KeywordProductList = new List<ProductEx>();

    /// <summary>
    /// 文章
    /// </summary>
    public List<ArticleEx> ArticleList = new List<ArticleEx>();

    /// <summary>
    /// 产品对比
    /// </summary>
    public List<ProductCompareModels> ProductCompareModels { get; set; } = new List<ProductCompareModels>();
}

/// <summary>
/// Comparison entry that inherits every ProductEx member. Its added strings, except
/// ParentCustomName, default to empty, so a missing link, view or image reads as "" rather than
/// null.
/// </summary>
public class ProductCompareModels : ProductEx
{
    public string ParentCustomName { get; set; }

    public string PartNoUrl { get; set; } = string.Empty;

    /// <summary>
    /// MFG产品Url
    /// </summary>
    public string MFGUrl { get; set; } = string.Empty;

    public string CompareView { get; set; } = string.Empty;

    public string Image { get; set; } = string.Empty;

    /// <summary>
    /// Starts as an empty list; each entry is one attribute name with its value.
    /// </summary>
    public List<CompareAttributeModel> CompareAttributes { get; set; } = new List<CompareAttributeModel>();
}

/// <summary>
/// Both strings have no initializer and start null.
/// </summary>
public class CompareAttributeModel
{
    public string AttributeName { get; set; }

    public string AttributeVal { get; set; }
}
