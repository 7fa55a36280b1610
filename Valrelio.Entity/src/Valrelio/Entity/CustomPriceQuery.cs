/*
 * Custom-price query by part number, with three nullable flags for price, quantity and lead-time
 * quantity.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 自定义参数查询参数
    /// </summary>
    public class CustomPriceQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public bool? EnabledPrice { get; set; }

        public bool? EnabledQty { get; set; }

        public bool? EnabledLeadTimeQty { get; set; }
    }
}
