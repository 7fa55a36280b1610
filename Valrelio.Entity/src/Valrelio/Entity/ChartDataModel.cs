/*
 * Bundles the stock trend, the price trend and a list of AreaHot entries into one chart response.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ChartDataModel
    {
        public StockTrend StockTrend { get; set; }
        public PriceTrend PriceTrend { get; set; }
        public List<AreaHot> AreaHots { get; set; }
    }
}
