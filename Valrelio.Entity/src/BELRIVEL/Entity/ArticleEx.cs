/*
 * Article extended with its linked products, product columns, FAQs and a link URL. Chloe's
 * NotMapped keeps all four out of the column mapping, so queries leave them unset.
 */
using System.Collections.Generic;

using DataAnnotations = System.ComponentModel.DataAnnotations;
using Chloe.Annotations;

namespace BELRIVEL.Entity
{
    public class ArticleEx : Article
    {
        [NotMapped]
        public List<ArticleProduct> ProductList { get; set; }

        [NotMapped]
        public List<ProductColumn> ProductColumnList { get; set; }
        [NotMapped]
        public string LinkUrl { get; set; }
        [NotMapped]
        public List<ArticleFAQ> ArticleFAQList { get; set; }
    }
}
