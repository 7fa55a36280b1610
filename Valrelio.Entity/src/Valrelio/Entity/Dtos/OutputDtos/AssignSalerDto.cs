#nullable disable

using System;
using System.Collections.Generic;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 客户分配销售请求Dto
    /// </summary>
    public class AssignSalerDto
    {
        /// <summary>
        /// 客户id
        /// </summary>
        public List<Guid> CompanyIds { get; set; }

        /// <summary>
        /// 销售员Id
        /// </summary>
        public Guid? SalerId { get; set; }
    }
}
