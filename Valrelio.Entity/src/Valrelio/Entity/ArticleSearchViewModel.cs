/*
 * Feeds an article search page with recommended articles, tags, the matching article list, the
 * chosen article type and tag, and paging state.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ArticleSearchViewModel
    {
        public List<ArticleEx> RecommendList { get; set; }

        public List<ArticleTag> TagList { get; set; }

        public List<ArticleEx> ArticleList { get; set; }

        public string ArticleType { get; set; }

        public string Tag { get; set; }// 标签

        public Pager Pager { get; set; }
    }
}
