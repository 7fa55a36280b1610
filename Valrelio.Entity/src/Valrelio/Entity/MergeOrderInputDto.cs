using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Merge request; both order ids are nullable, and equal ids are not prevented here.
    /// </summary>
    public class MergeOrderInputDto
    {
        /// <summary>
        /// 来源订单id
        /// </summary>
        public Guid? FromOrderID { get; set; }
        /// <summary>
        /// 目标订单id
        /// </summary>
        public Guid? ToOrderID { get; set; }
    }
}
