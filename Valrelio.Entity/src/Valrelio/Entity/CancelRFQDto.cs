#nullable disable

using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 取消RFQ传递模型
    /// </summary>
    public class CancelRFQDto
    {
        /// <summary>
        /// RFQBOM id
        /// </summary>
        public Guid? BMID { get; set; }

        /// <summary>
        /// 取消原因id
        /// </summary>
        public int? CancelReasonId { get; set; }
    }
}
