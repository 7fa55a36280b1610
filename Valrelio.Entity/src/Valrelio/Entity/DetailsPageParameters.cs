/*
 * Detail page request with a nullable PID plus MFG and MFGPartNo strings.
 */
namespace Valrelio.Entity
{
    public class DetailsPageParameters
    {

        public int? PID { get; set; }
        public string MFG { get; set; }
        public string MFGPartNo { get; set; }
    }
}
