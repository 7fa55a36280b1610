using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// ERP与MallBom关系
    /// </summary>
    public class ErpToMallBomMaster
    {
        /// <summary>
        /// ERP相关的BOM的ID
        /// </summary>
        public Guid? BMID { get; set; }
        /// <summary>
        /// Bom子项
        /// </summary>
        public List<ErpToMallBomDetail> Items { get; set; }
    }
}
