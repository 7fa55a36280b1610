using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 客户转移
    /// </summary>
    public class MigrationCustomerInputDto
    {
        /// <summary>
        /// 校验客户ID
        /// </summary>
        public Guid?[] companyIDs { get; set; }

        /// <summary>
        /// 目标业务员ID
        /// </summary>
        public Guid? salerID { get; set; }

        /// <summary>
        /// BM单id
        /// </summary>
        public Guid?[] bmids { get; set; }

        /// <summary>
        /// order单id
        /// </summary>
        public Guid?[] orderIDs { get; set; }
    }
}
