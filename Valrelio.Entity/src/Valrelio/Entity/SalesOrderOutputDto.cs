using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Minimal sales-order reference: order ID and owning company.
    /// </summary>
    public class SalesOrderOutputDto
    {
        /// <summary>
        /// 销售单ID
        /// </summary>
        public Guid? OrderID { get; set; }
        /// <summary>
        /// 公司ID
        /// </summary>
        public Guid? CompanyID { get; set; }
    }
}
