#nullable disable

using System;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 批量删除客户联系人标签关联请求Dto
    /// </summary>
    public class DelCompanyContactTagRelDto
    {
        /// <summary>
        /// 客户联系人Id
        /// </summary>
        public Guid? CompanyContactId { get; set; }

        /// <summary>
        /// 标签Id
        /// </summary>
        public int? TagId { get; set; }
    }
}
