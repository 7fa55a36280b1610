/*
 * Compact product row listed by RelatedProductModel and OtherInclude; it names the part by PartNo
 * rather than MFGPartNo.
 */
namespace Valrelio.Entity
{
    public class Products
    {
        public int? PID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Description { get; set; }
        public string Package { get; set; }
        public string PicUrl { get; set; }
        public double? Price { get; set; }
        public string ParentCategory { get; set; }
    }
}
