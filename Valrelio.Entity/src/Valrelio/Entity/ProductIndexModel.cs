/*
 * Index entry tying a nullable PID, MFGPartNo and MFG to a URL string.
 */
namespace Valrelio.Entity
{
    public class ProductIndexModel
    {

        public int? PID { get; set; }
        public string MFGPartNo { get; set; }
        public string MFG { get; set; }
        public string Url {get;set;}
    }

}
