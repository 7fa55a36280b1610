#nullable disable

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 公池列表请求Dto
    /// </summary>
    public class GetPublicCustomersDto : BaseQuery
    {

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// 客户邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 国家列表
        /// </summary>
        public List<string> CountryList { get; set; }

        /// <summary>
        /// 客户分级
        /// </summary>
        public string CompanyLevel { get; set; }

        /// <summary>
        /// 上次跟进人Id列表
        /// </summary>
        public List<Guid?> LastSalerIds { get; set; }
    }
}
