/*
 * Ties a product's ID, part number and manufacturer to a file ID.
 */
namespace BELRIVEL.Entity
{
    public class PdfFile
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string FileID { get; set; }
    }
}
