#nullable disable

using System;
using System.Collections.Generic;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 添加客户联系人标签关联请求Dto
    /// </summary>
    public class AddCompanyContactTagRelDto
    {
        /// <summary>
        /// 客户联系人Id
        /// </summary>
        public Guid? CompanyContactId { get; set; }

        /// <summary>
        /// 标签列表
        /// </summary>
        public List<TagItem> TagItems { get; set; } = new List<TagItem>();
    }
}
