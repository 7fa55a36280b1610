/*
 * Derives PageCount from RecordCount and PageSize, optionally capped by LimitCount.
 */
using System;

namespace Valrelio.Entity
{
    public class Pager
    {
        public int RecordCount { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int LimitCount { get; set; }
        public int PageCount
        {
            get
            {
                // Reading PageCount writes 350 into PageSize when it is zero or negative, so the
                // getter changes state.
                if (PageSize <= 0) PageSize = 350;

                // LimitCount counts only when it is positive and below RecordCount. For example,
                // 1000 records with a limit of 700 and a size of 350 give ceil(700/350) = 2 pages
                // instead of 3.
                if (this.LimitCount > 0 && this.LimitCount < RecordCount)
                    return (int)Math.Ceiling((decimal)this.LimitCount / (decimal)PageSize);
                else
                    return (int)Math.Ceiling((decimal)this.RecordCount / (decimal)PageSize);
            }
        }
    }
}
