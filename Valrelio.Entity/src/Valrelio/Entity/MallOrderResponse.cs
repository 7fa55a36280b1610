/*
 * Pairs a third-party mall order id with the internal order id, and lists one entry per order line
 * pairing the third-party line id with internal line identifiers.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class MallOrderResponse
    {
        /// <summary>
        /// 第三方订单id
        /// </summary>
        public string MallOrderId { get; set; }
        /// <summary>
        /// 订单Id
        /// </summary>
        public int? OrderId { get; set; }
        public List<MallOrderResponseItem> Items { get; set; }
    }

    public class MallOrderResponseItem
    {
        /// <summary>
        /// 第三方订单详情id
        /// </summary>
        public string MallOrderItemId { get; set; }
        /// <summary>
        /// Nullable, so an entry can carry only the third-party line id.
        /// </summary>
        public int? OrderItemId { get; set; }

        public string No { get; set; }
        public string ItemCode { get; set; }
        public string OrderLineID { get; set; }
    }
}
