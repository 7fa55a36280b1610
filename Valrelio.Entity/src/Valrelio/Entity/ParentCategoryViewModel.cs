/*
 * Data for a parent category page: the category, its manufacturers, articles, popular products,
 * FAQ entries, related categories and a redirect target, all null until assigned.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ParentCategoryViewModel
    {
        public PCategoryOutputDto Category { get; set; }
        public List<ManufacturerOutputDto> MfgList { get; set; }
        public List<ArticleEx> ArticleList { get;set; }
        public string RedirectUrl { get; set; }
        public List<ProductEx> PopularProductList { get; set; }
        public List<Models.CategoryFAQ> CategoryFAQList { get; set; }
        public List<CategoryRelatedModel> RelateCategoryList { get; set; }

    }
}
