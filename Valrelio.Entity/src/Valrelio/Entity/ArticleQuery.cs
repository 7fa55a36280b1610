/*
 * Holds filter values for querying articles by id, number, title, type, language, tag, author and
 * names.
 */
using System;

namespace Valrelio.Entity
{
    public class ArticleQuery : BaseQuery
    {
        /// <summary>
        /// Nullable, so a query can leave the id unset.
        /// </summary>
        public Guid? ArticleID { get; set; }

        public string ArticleNo { get; set; }

        public string ArticleTitle { get; set; }

        public string ArticleType { get; set; }

        public string Language { get; set; }

        public string CustomName { get; set; }

        public string Tag { get; set; }

        public Guid? AuthorID { get; set; }

        public string Name { get; set; }
    }
}
