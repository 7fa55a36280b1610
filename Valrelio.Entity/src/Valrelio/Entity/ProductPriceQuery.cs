/*
 * Product-price query by part number, manufacturer and a nullable enabled flag.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 型号价格查询参数
    /// </summary>
    public class ProductPriceQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public string MFG { get; set; }

        public bool? IsEnabled { get; set; }
    }
}
