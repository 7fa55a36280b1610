using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 客户联系人标签表
    /// </summary>
    public class CompanyContactTag
    {
        /// <summary>
        ///ID主键
        /// </summary>
        [AutoIncrement, Column(IsPrimaryKey = true)]
        public int Id { get; set; }

        /// <summary>
        ///标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;

        /// <summary>
        ///状态
        /// </summary>
        public int State { get; set; } = 1;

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
