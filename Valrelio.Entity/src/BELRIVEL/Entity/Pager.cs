/*
 * Holds paging inputs and derives the page count, capping the counted records at LimitCount when
 * it is positive and below RecordCount.
 */
using System;

namespace BELRIVEL.Entity
{
    public class Pager
    {
        /// <summary>
        /// 数据总数
        /// </summary>
        public int RecordCount { get; set; }
        /// <summary>
        /// 每页大小
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 当前页
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 查询记录数
        /// </summary>
        public int LimitCount { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get
            {
                // Reading PageCount also writes PageSize: a zero or negative size becomes 350,
                // which avoids division by zero.
                if (this.PageSize <= 0)
                {
                    this.PageSize = 350;
                }

                // With RecordCount 1000 and PageSize 350, a LimitCount of 500 gives
                // ceil(500/350)=2 pages, while a LimitCount of 0 gives ceil(1000/350)=3.
                if (LimitCount > 0 && LimitCount < RecordCount)
                {
                    return Convert.ToInt32(Math.Ceiling((decimal)LimitCount / (decimal)PageSize));
                }
                else
                {
                    return Convert.ToInt32(Math.Ceiling((decimal)RecordCount / (decimal)PageSize));
                }
                
            }
        }
    }
}
