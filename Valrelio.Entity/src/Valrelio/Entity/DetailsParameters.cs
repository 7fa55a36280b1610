/*
 * Same fields as DetailsPageParameters; PID is nullable and may be omitted.
 */
namespace Valrelio.Entity
{
    public class DetailsParameters
    {

        public int? PID { get; set; }
        public string MFG { get; set; }
        public string MFGPartNo { get; set; }
       
    }
}
