using System;

namespace BELRIVEL.Entity
{
    public class ErpToMallCustomer
    {
        /// <summary>
        /// 客户Id
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// 业务员名称
        /// </summary>
        public string SalerName { get; set; }
    }
}
