using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Customer row after merging duplicates, together with the salesperson it is assigned to.
    /// </summary>
    public class MergedCustomerOutputDto
    {
        /// <summary>
        /// 公海客户ID
        /// </summary>
        public Guid? CompanyID { get; set; }
        /// <summary>
        /// Country holds a country ID despite the string type.
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 国家ID
        /// </summary>
        public string Country { get; set; }


        /// <summary>
        /// 客户来源
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// 销售ID
        /// </summary>
        public Guid? SalerID { get; set; }
        /// <summary>
        /// 销售名称
        /// </summary>
        public string SalerName { get; set; }

        public DateTime? CreateTime { get; set; }
    }
}
