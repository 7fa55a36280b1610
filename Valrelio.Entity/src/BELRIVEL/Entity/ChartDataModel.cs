/*
 * Bundles stock trend, price trend and regional popularity for one part's charts.
 */
namespace BELRIVEL.Entity;

public class ChartDataModel
{
    public StockTrend StockTrend { get; set; }
    public PriceTrend PriceTrend { get; set; }
    public List<AreaHot> AreaHots { get; set; }
}
