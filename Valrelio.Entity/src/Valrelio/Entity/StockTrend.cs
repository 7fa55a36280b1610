/*
 * Holds stock counts and long labels as two separate lists. Nothing here keeps their lengths
 * equal.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class StockTrend
    {
        /// <summary>
        /// 库存数量
        /// </summary>
        public List<int?> stock { get; set; }
        /// <summary>
        /// 统计时间
        /// </summary>
        public List<long?> labels { get; set; }
    }
}
