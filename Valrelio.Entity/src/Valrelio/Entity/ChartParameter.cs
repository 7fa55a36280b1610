/*
 * Chart request with one nullable PID, so the value may be omitted.
 */
namespace Valrelio.Entity
{
    public class ChartParameter
    {

        public int? PID { get; set; }


    }
}
