#nullable disable

using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 跟进记录
    /// </summary>
    public class FollowRecordModel
    {
        /// <summary>
        /// 跟进记录Id
        /// </summary>
        public int? ID { get; set; } = 0;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;

        /// <summary>
        /// 跟进状态
        /// </summary>
        public SalesOrderFollowEnum FollowState { get; set; }

        /// <summary>
        /// 附件
        /// </summary>
        public List<IFormFile> FormFiles { get; set; } = new List<IFormFile>();

        /// <summary>
        /// 上传文件url
        /// </summary>
        public string FileUrls { get; set; } = String.Empty;

        /// <summary>
        /// 来源单据Id
        /// </summary>
        public Guid? SourceBillID { get; set; }

        /// <summary>
        /// 销售单类型
        /// </summary>
        public int? Type { get; set; }
    }
}
