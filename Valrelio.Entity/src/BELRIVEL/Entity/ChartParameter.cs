/*
 * Chart request keyed only by a nullable PID.
 */
namespace BELRIVEL.Entity;

public class ChartParameter
{
    public int? PID { get; set; }
}
