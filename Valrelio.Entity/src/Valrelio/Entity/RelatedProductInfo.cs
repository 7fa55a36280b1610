/*
 * Summarizes one related part as listed in RelatedProductModel: its identity (PID, part number,
 * MFGID and manufacturer name), a description, image and datasheet name and link, a price and the
 * parent category name. Price is a nullable double, so a part without a price keeps null rather
 * than zero. It carries no stock, package or attribute data, unlike ProInfo.
 */
namespace Valrelio.Entity
{
    public class RelatedProductInfo
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// PartNumber
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// MFGID
        /// </summary>
        public int? MFGID { get; set; }
        /// <summary>
        /// PartMFG
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// PicUrl
        /// </summary>
        public string PicUrl { get; set; }
        /// <summary>
        /// PdfName
        /// </summary>
        public string PdfName { get; set; }
        /// <summary>
        /// PdfUrl
        /// </summary>
        public string PdfUrl { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public double? Price { get; set; }

        /// <summary>
        /// 父类Category名字
        /// </summary>
         public string ParentCategory { get; set; }
    }
}
