using System;

namespace Valrelio.Entity
{
	/// <summary>
	/// 客户联系人分页查询参数
	/// </summary>
	public class ContactQuery : BaseQuery
	{
        /// <summary>
        /// 联系人ID
        /// </summary>
        public Guid? ContactID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ContactName { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public Guid? CompanyID { get; set; }

    }
}
