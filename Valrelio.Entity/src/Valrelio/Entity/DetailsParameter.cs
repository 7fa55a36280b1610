/*
 * Detail request: PID is non-nullable and defaults to 0; Limit is optional.
 */
namespace Valrelio.Entity
{
    public class DetailsParameter
    {

        public int PID { get; set; }
        public string MFG { get; set; }
        public string MFGPartNo { get; set; }

        public int? Limit { get; set; }

    }
}
