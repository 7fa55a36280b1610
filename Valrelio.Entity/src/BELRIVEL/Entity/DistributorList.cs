/*
 * One distributor offer row for a part: distributor, link, country, grade, stock, currency, step
 * price, warehouse and update time.
 */
using System.Text.Json.Serialization;

namespace BELRIVEL.Entity;

public class DistributorList
{
    public string PartNo { get; set; }
    public string Package { get; set; }
    public string Distributor { get; set; }
    public string DistributorPartUrl { get; set; }
    public string CountryName { get; set; }
    public string DistributorGrade { get; set; }
    /// <summary>
    /// StockNum is nullable, so unknown stock stays distinct from zero stock.
    /// </summary>
    public int? StockNum { get; set; }
    public string Currency { get; set; }
    /// <summary>
    /// StepPrice is a single string, so any price tiers arrive unparsed.
    /// </summary>
    public string StepPrice { get; set; }
    public string Warehouse { get; set; }
    public DateTime? UpdateTime { get; set; }
}
