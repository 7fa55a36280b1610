/*
 * Gathers what an article detail page shows: the article, related and recommended articles and
 * products, tags, menu entries, a custom name, a redirect target and the author.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public  class ArticleDetailViewModel
    {
        /// <summary>
        /// No member of either class is initialized, so every object and list here stays null until
        /// assigned.
        /// </summary>
        public ArticleEx Article { get; set; }          
            
        public List<ArticleEx> RelatedList { get; set; }
           
        public List<ProductEx> ProductList { get; set; }

        public List<ProductEx> RecommendProducts { get; set; }

        public List<ArticleEx> RecommendArticles { get; set; }

        public TopicProduct TopicProduct { get; set; }

        public  List<ArticleTag> TagList { get; set; }

        public  List<HelpMenuOutputDto> MenuList { get; set; }

        public string CustomName { get; set; }

        public string RedirectUrl { get; set; }

        public ArticleAuthor ArticleAuthor { get; set; }

    }

    /// <summary>
    /// Groups one product with its attribute list, file groups, product columns and article FAQ
    /// entries for an article page.
    /// </summary>
    public class TopicProduct
    {
        public  ProductEx Product { get; set; }

        public List<AttributeOutputDto> AttributeList { get; set; }
        
        public List<FileGroup> GroupList { get; set; }
     
        public List<ProductColumn> ProductColumnList { get; set; }
      
        public List<ArticleFAQ> ArticleFAQList { get; set; }
    }
}
