namespace Valrelio.Entity
{
    /// <summary>
    /// 产品入参
    /// </summary>
    public class ProductInputDto : Product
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
