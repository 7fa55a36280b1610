using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Pairs a shared-pool customer with a shared-pool contact for assignment to a salesperson;
    /// either ID may be null.
    /// </summary>
    public class AllotmentSalerDto
    {
        /// <summary>
        /// 公海客户ID
        /// </summary>
        public Guid? CustomSalerID { get; set; }
        /// <summary>
        /// 公海联系人ID
        /// </summary>
        public Guid? ContactSalerID { get; set; }
    }
}
