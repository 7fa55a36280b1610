using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 下发客户信息
    /// </summary>
    public class ErpToMallCustomer
    {
        /// <summary>
        /// 企业ID
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// 专属销售
        /// </summary>
        public string SalerName { get; set; }
    }
}
