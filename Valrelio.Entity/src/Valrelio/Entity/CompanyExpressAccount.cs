using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Stores a company's own shipping carrier account numbers.
    /// </summary>
    [Table("CompanyExpressAccount")]
    public class CompanyExpressAccount
    {
        /// <summary>
        /// 物流账户Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// 客司Id
        /// </summary>
        public Guid CompanyId { get; set; }

        /// <summary>
        /// 快递公司dict:ExpressCompanyCode
        /// </summary>
        public string ExpressCompany { get; set; }

        /// <summary>
        /// 快递帐号
        /// </summary>
        public string ExpressAccount { get; set; }
        
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }
    }
}
