/*
 * Response shapes for alternative-part lookups: a minimal original-part reference, and a fuller
 * alternative row with package, replacement note, lifecycle, risk and maker region.
 */
namespace Valrelio.Entity.Response
{
    /// <summary>
    /// 替代品原厂
    /// </summary>
    public class AlternativeOriginalProduct
    {
        public int ProductId { get; set; }
        public string PartNo { get; set; }
        public string Mfg { get; set; }
    }

    public class AlternativeProductResponse
    {
        /// <summary>
        /// Nullable, unlike AlternativeOriginalProduct.ProductId, so a row may arrive without a
        /// product ID.
        /// </summary>
        public int? ProductId { get; set; }
        public string PartNo { get; set; }
        public string Manufacturer { get; set; }
        public string Package { get; set; }
        public string AlternativeExplanation { get; set; }
        public string LifeCycle { get; set; }
        public string OverallRisk { get; set; }
        public string ManufacturerArea { get; set; }
    }
}
