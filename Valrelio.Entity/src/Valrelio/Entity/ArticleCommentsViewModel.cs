/*
 * Holds one page of article comments with its pager; the constructor creates both, so neither is
 * null on a fresh instance.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ArticleCommentsViewModel
    {
        public ArticleCommentsViewModel()
        {
            this.Pager = new Pager();
            ArticleCommentsList = new List<ArticleComments>();
        }

       

        public List<ArticleComments> ArticleCommentsList { get; set; }

        public Pager Pager { get; set; }
    }
}
