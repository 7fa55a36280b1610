#nullable disable

using System;
using System.Collections.Generic;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 添加客户标签关联请求Dto
    /// </summary>
    public class AddCompanyTagRelDto
    {
        /// <summary>
        /// 客户Id
        /// </summary>
        public Guid? CompanyId { get; set; }

        /// <summary>
        /// 标签列表
        /// </summary>
        public List<TagItem> TagItems { get; set; } = new List<TagItem>();
    }
}
