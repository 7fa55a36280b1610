/*
 * Holds one page of filtered products: a SearchListDto list, total pages and total results as
 * nullable longs, and one image prefix for the list. It has the same shape as SearchListModel.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ScreenListModel
    {
        /// <summary>
        /// Products
        /// </summary>
        public List<SearchListDto> SearchListDtos { get; set; }

        /// <summary>
        /// TotalPage
        /// </summary>
        public long? TotalPage { get; set; }
        /// <summary>
        /// TotalResult
        /// </summary>
        public long? TotalResult { get; set; }
        /// <summary>
        /// PrefixImg
        /// </summary>
        public string PrefixImg { get; set; }
    }
}
