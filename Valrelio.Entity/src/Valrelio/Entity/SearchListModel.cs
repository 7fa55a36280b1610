/*
 * Holds one page of search results: a SearchListDto list, total pages and total results as
 * nullable longs, and one image prefix shared by the list. It has the same shape as
 * ScreenListModel.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class SearchListModel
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
