/*
 * Article-comment paging query: an optional article ID, text filters and a single nullable
 * CreateTime.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 文章评论分页查询参数
    /// </summary>
    public class ArticleCommentsQuery : BaseQuery
    {
        public Guid? ArticleID { get; set; }

        public string ArticleTitle { get; set; }

        public string UserName { get; set; }

        public string Email { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Kept separate from the StartTime/EndTime range inherited from BaseQuery.
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
