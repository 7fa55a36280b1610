using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 客户联系人标签关联表
    /// </summary>
    public class CompanyContactTagRel
    {
        /// <summary>
        ///ID主键
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        ///客户ID
        /// </summary>
        public Guid CompanyId { get; set; }

        /// <summary>
        /// 客户联系人
        /// </summary>
        public Guid CompanyContactId { get; set; }

        /// <summary>
        ///标签ID
        /// </summary>
        public int TagId { get; set; }

        /// <summary>
        ///标签
        /// </summary>
        [NotMapped]
        public string Tag { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid CreatorId { get; set; }

        /// <summary>
        /// 更新人
        /// </summary>
        public Guid UpdaterId { get; set; }
    }
}
