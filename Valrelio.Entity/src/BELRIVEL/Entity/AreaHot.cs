/*
 * Ranked region popularity entry for ChartDataModel.AreaHots; the property names stay lowercase.
 */
namespace BELRIVEL.Entity;

public class AreaHot
{
    public int? rank { get; set; }
    public string name { get; set; }
    public int? hot { get; set; }
}
