using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Reassigns the record with this ID to another salesperson.
    /// </summary>
    public class MoveSalerDto
    {
        /// <summary>
        /// 主键
        /// </summary>
        public Guid? ID { get; set; }
        /// <summary>
        /// 销售id
        /// </summary>
        public Guid? SalerID { get; set; }
    }
}
