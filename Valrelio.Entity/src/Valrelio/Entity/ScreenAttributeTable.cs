/*
 * Holds one page of filtered results as AttributeTableDto rows, with total pages and total results
 * as nullable longs and one shared image prefix. Unlike ScreenListModel it adds IsArr, a nullable
 * flag, so consumers must handle null as well as true and false.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
  public   class ScreenAttributeTable
    {
        /// <summary>
        /// AttributeTables
        /// </summary>
        public List<AttributeTableDto> AttributeTables { get; set; }

        /// <summary>
        /// TotalPage
        /// </summary>
        public long? TotalPage { get; set; }
        /// <summary>
        /// TotalResult
        /// </summary>
        public long? TotalResult { get; set; }
        /// <summary>
        /// 是否截断数据
        /// </summary>
        public bool? IsArr { get; set; }
        /// <summary>
        /// PrefixImg
        /// </summary>
        public string PrefixImg { get; set; }
    }
}
