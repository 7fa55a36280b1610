using System;
using System.Collections.Generic;
using static Valrelio.Entity.ConstData;

namespace Valrelio.Entity
{
    /// <summary>
    /// 采购报价库存表参数类
    /// </summary>
    public class ProcureStockDto
    {
        /// <summary>
        /// 报价Id
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;

        /// <summary>
        /// 报价BomIds
        /// </summary>
        public List<Guid?> OrderBomIds { get; set; } = new List<Guid?>();
    }
}
