/*
 * Flat record of one stocked part: its row and product IDs, manufacturer with icon, parent and own
 * category, picture and RoHS status.
 */
namespace BELRIVEL.Entity
{
    public class IcsPotStock
    {

        public int ID { get; set; }
        public int PID { get; set; }
        public string MFGPartNo { get; set; }
        public int MFGID { get; set; }
        public string MFG { get; set; }
        public string EnName { get; set; }
        public string MfgIconPath { get; set; }
        public int ParentID { get; set; }
        public string ParentCategory { get; set; }
        public string StandCategory { get; set; }
        public int CategoryID { get; set; }
        public string Category { get; set; }
        public string PicUrl { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other strings here, so it can be
        /// used without a null check.
        /// </summary>
        public string RoHsStatus { get; set; } = string.Empty;
    }
}
