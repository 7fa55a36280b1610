/*
 * One product entry keyed by ProductID, with its part number, maker name, link and creation time.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table(Name = "StockFilter")]
public class StockFilter
{
    [Column(IsPrimaryKey = true)]
    public int? ProductID { get; set; }
    public string PartNo { get; set; }
    public string MFG { get; set; }
    public string LinkUrl { get; set; }
    public DateTime? CreateTime { get; set; }
}
