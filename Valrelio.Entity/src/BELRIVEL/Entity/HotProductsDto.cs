/*
 * One hot product summary: identity, package, category, description, picture URL, PDF name and
 * URL, plus a nullable price and a RoHS flag.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class HotProductsDto
{
    public int? PID { get; set; }
    public string MFGPartNo { get; set; }
    public string MFG { get; set; }
    public string Package { get; set; }
    /// <summary>
    /// Price is a nullable double, so a missing price serializes as null rather than zero.
    /// </summary>
    public double? Price { get; set; }
    public string Category { get; set; }
    public string Description { get; set; }
    public string PicUrl { get; set; }
    public string PdfName { get; set; }
    public string PdfUrl { get; set; }
    public bool? IsRoHS { get; set; }

}
