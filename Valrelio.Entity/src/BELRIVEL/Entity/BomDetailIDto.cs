using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 查询Bom明细
    /// </summary>
    public class BomDetailIDto
    {
        /// <summary>
        /// BOM详情表主键
        /// </summary>
        public Guid? BDID { get; set; }

        /// <summary>
        /// BOM表主键
        /// </summary>
        public Guid? BMID { get; set; }

        public int? CancelReasonId { get; set; }
    }
}
