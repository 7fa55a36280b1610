#nullable disable

using System;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 批量删除客户标签关联请求Dto
    /// </summary>
    public class DelCompanyTagRelDto
    {
        /// <summary>
        /// 客户Id
        /// </summary>
        public Guid? CompanyId { get; set; }

        /// <summary>
        /// 标签Id
        /// </summary>
        public int? TagId { get; set; }
    }
}
