/*
 * Carries the article home page lists: recommended articles, tags, and separate solution, blog,
 * news and topic lists, all null until assigned.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ArticleHomeViewModel
    {
        public List<ArticleEx> RecommendList { get;set; }

        public List<ArticleTag> TagList { get; set; }
        public List<ArticleEx> SolutionList { get; set; }
        public List<ArticleEx> BlogList { get; set; }
        public List<ArticleEx> NewsList { get; set; }
        public List<ArticleEx> TopicList { get; set; }


    }
}
