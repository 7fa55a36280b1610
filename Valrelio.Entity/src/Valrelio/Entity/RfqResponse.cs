using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Reply to RfqParameter; BomId is the internal key and MallRfqId the outside one, with BomId
    /// null if none was created.
    /// </summary>
    public class RfqResponse
    {
        /// <summary>
        /// 系统内部Bom的Id
        /// </summary>
        public int? BomId { get; set; }
        /// <summary>
        /// RFQ的Id
        /// </summary>
        public string MallRfqId { get; set; }
        /// <summary>
        /// One entry per quote line, matched to the request by MallRfqItemId.
        /// </summary>
        public List<RfqResponseItem> Items { get; set; }
    }
    /// <summary>
    /// Pairs an internal BomItemId with the outside line Id taken from OrderItem.Id.
    /// </summary>
    public class RfqResponseItem
    {
        /// <summary>
        /// 系统内部BomItem的Id
        /// </summary>
        public int? BomItemId { get; set; }
        /// <summary>
        /// RFQItem的Id
        /// </summary>
        public string MallRfqItemId { get; set; }
    }
}
