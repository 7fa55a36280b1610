/*
 * Product key request and a wrapper adding three count fields; those counts are non-nullable, so
 * any omitted one reads 0.
 */
namespace Valrelio.Entity
{
    public class ProductRequest
    {

        public int? PID { get; set; }
        public string MFG { get; set; }
        public string MFGPartNo { get; set; }


    }
    public class ProductRequestNew
    {
        public ProductRequest DetailsParameters { get; set; }
        public int RelatedProductCount { get; set; }

        public int AssociateProductCount { get; set; }

        public int PopProductCount { get; set; }
    }
}
