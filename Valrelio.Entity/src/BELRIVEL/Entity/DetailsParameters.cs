/*
 * Has the same three fields as DetailsPageParameters: nullable PID, MFG and MFGPartNo.
 */
namespace BELRIVEL.Entity;

public class DetailsParameters
{
    public int? PID { get; set; }
    public string MFG { get; set; }
    public string MFGPartNo { get; set; }
}
