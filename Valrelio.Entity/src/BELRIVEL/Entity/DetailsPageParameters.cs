/*
 * Part lookup fields: a nullable PID and the MFG and MFGPartNo strings.
 */
namespace BELRIVEL.Entity;

public class DetailsPageParameters
{
    public int? PID { get; set; }
    public string MFG { get; set; }
    public string MFGPartNo { get; set; }
}
