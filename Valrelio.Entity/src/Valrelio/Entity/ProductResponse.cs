/*
 * Product record: PID, MFG and MFGPartNo, category and parent category by name and ID, package,
 * description, picture and PDF links, a RoHS flag and an image prefix.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductResponse
    {
        public int? PID { get; set; }
        public string MFG { get; set; }
        public string MFGPartNo { get; set; }
        public string ParentCategory { get; set; }
        public string Category { get; set; }
        public int? MFGID { get; set; }
        public string Package { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        public string PdfUrl { get; set; }
        public bool? IsRoHS { get; set; }

        public string PrefixImg { get; set; }
        public string EnName { get; set; }
        public int? ParentID { get; set; }
        public int? CategoryID { get; set; }
        /// <summary>
        /// Kept alongside the single PicUrl; nothing here syncs the two.
        /// </summary>
        public List<string> PicUrlList { get; set; }
        public string PdfName { get; set; }
    }
}
