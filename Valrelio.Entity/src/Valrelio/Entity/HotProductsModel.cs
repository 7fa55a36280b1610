/*
 * Hot products response: a list of product rows plus one image prefix for the whole list rather
 * than one per row. HotProductsDto has the same members as PopProductsDto but is a separate type.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class HotProductsDto
    {
        public int? PID {get;set;}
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
    public class HotProductsModel
    {
        public List<HotProductsDto> HotProducts {get;set;}

        public string PrefixImg {get;set;}
    }   
}
