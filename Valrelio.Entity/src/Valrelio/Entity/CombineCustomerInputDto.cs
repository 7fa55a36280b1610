using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 客户合并
    /// </summary>
    public class CombineCustomerInputDto
    {
        /// <summary>
        /// 输入客户ID
        /// </summary>
        public Guid?[] FromCompanyIDs { get; set; }

        /// <summary>
        /// 目标客户ID
        /// </summary>
        public Guid? ToCompanyID { get; set; }

        /// <summary>
        /// 是否通知业务员
        /// </summary>
        public bool? IsNotified { get; set; }
    }

}
