/*
 * Response of PopProductsDto rows plus one image prefix for the whole list. Each row mirrors
 * HotProductsDto member for member, but the types are separate, so a change to one does not reach
 * the other.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PopProductsDto
    {
        public int? PID { get; set; }
        public string MFGPartNo { get; set; }
        public string MFG { get; set; }

        public string Package { get; set; }

        public double? Price { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }

        public string PicUrl { get; set; }
        public string PdfName { get; set; }
        public string PdfUrl { get; set; }
        public bool? IsRoHS { get; set; }
    }
    public class PopProductsModel
    {
        public List<PopProductsDto> PopProducts { get; set; }

        public string PrefixImg { get; set; }
    }
}
