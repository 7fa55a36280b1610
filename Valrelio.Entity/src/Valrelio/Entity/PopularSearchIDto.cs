namespace Valrelio.Entity
{
    /// <summary>
    /// Identifies a product for popular search by id, part number and brand.
    /// </summary>
    public class PopularSearchIDto
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }
    }
}
