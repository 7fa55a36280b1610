/*
 * Gathers the data for a product detail page: the product with its attributes, files, pictures and
 * PDF, its category, FAQ, comments, TDKMap and description, and many product, brand, search and
 * article lists. The nested compare types give each compared product its IDs, links, image,
 * category, package, description and a list of attribute name and value pairs.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductDetailViewModel
    {
        public ProductEx Product { get; set; }

        public List<AttributeOutputDto> AttributeList { get; set; }

        /// <summary>
        /// Both FileNames and PdfObj are declared nullable, so the absence of either is an expected
        /// state.
        /// </summary>
        public string? FileNames { get; set; }

        public List<FileLink> PdfList { get; set; }
        public List<FileGroup> GroupList { get; set; }

        public List<string> PicList { get; set; }
        public FileLink? PdfObj { get;set; }

        /// <summary>
        /// Public fields from here on start as empty lists, while the list and object properties,
        /// apart from ProductCompareModels, stay null until assigned.
        /// </summary>
        public List<FAQ> FAQList = new List<FAQ>();
        public CategoryOutputDto Category { get; set; }
        public List<ProductEx> BoughtTogetherProductList = new List<ProductEx>();
        public List<ProductEx> HotSalesProductList = new List<ProductEx>();
        public List<ProductEx> NewProductList = new List<ProductEx>();
        public List<ProductEx> RelatedProductList = new List<ProductEx>();
        public List<ProductEx> AlternateProductList = new List<ProductEx>();

        /// <summary>
        /// Stays null until assigned; once created, its own constructor supplies a pager and an
        /// empty comment list.
        /// </summary>
        public CommentSearchViewModel CommentResult { get; set; }

        public List<ProductEx> CustomerViewedProductList = new List<ProductEx>();
   

        public List<ProductEx> CustomerPurchasedProductList = new List<ProductEx>();

        public List<ProductEx> RecentlyViewedProductList = new List<ProductEx>();

        public List<PopularSearchODto> PopularSearchList = new List<PopularSearchODto>();
        
        public List<ManufacturerEx> FeaturedBrandList = new List<ManufacturerEx>();

        public List<ProductEx> KeywordProductList = new List<ProductEx>();

        public List<ArticleEx> ArticleList = new List<ArticleEx>();

        public string Prefix { get; set; }
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Compare使用
        /// </summary>
        public List<ProductCompareModels> ProductCompareModels { get; set; } = new List<ProductCompareModels>();

        /// <summary>
        /// Typed as TDKMap here, while the product search view model uses TDKMapOutputDto.
        /// </summary>
        public TDKMap TDKMap { get; set; }

        public ProductDescription ProductDescription { get; set; }
    }

    /// <summary>
    /// One compared product: link and display strings default to empty, and CompareAttributes
    /// starts as an empty list.
    /// </summary>
    public class ProductCompareModels
    {
        public int ProductID { get; set; }
        public string PartNo { get; set; } = string.Empty;
        public string PartNoUrl { get; set; } = string.Empty;
        public string MFG { get; set; } = string.Empty;
        public string MFGUrl { get; set; } = string.Empty;
        public string CompareView { get;set; } = string.Empty;
        public string Image { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string Package { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;

        public List<CompareAttributeModel> CompareAttributes { get; set; } = new List<CompareAttributeModel>();

    }

    /// <summary>
    /// A single attribute name and value pair; both are null by default.
    /// </summary>
    public class CompareAttributeModel {
        public string AttributeName { get; set; }

        public string AttributeVal { get; set; }

    }
}
