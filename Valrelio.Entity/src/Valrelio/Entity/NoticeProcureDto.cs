using System;
using System.Collections.Generic;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购询价单通知采购分页查询参数
    /// </summary>
    public class NoticeProcureDto
    {
        /// <summary>
        /// 询价单Id
        /// </summary>
        public Guid? RFQId { get; set; } = Guid.Empty;

        /// <summary>
        /// 询价单BomIds
        /// </summary>
        public List<Guid?> RFQBomIds { get; set; } = new List<Guid?>();
    }
}
