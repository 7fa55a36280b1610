/*
 * Article plus product lists, product columns, a link URL and FAQ entries, each marked with
 * Chloe's NotMapped so the ORM does not treat them as columns.
 */
using Chloe.Annotations;
using Valrelio.Entity;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ArticleEx : Article
    {
        [NotMapped]
        public List<Valrelio.Entity.ArticleProduct> ProductList { get; set; }
        [NotMapped]
        public List<Valrelio.Entity.ProductColumn> ProductColumnList { get; set; }
        [NotMapped]
        public string LinkUrl { get; set; }
        [NotMapped]
        public List<Valrelio.Entity.ArticleFAQ> ArticleFAQList { get; set; }
    }
}
