/*
 * Like DetailsPageParameters, but PID is non-nullable and an optional Limit is added.
 */
namespace BELRIVEL.Entity;

public class DetailsParameter
{
    public int PID { get; set; }
    public string MFG { get; set; }
    public string MFGPartNo { get; set; }
    public Int32? Limit { get; set; }
}
