using System;
using Chloe.Annotations;
namespace BELRIVEL.Entity
{
    [Table("SysMessage")]
    public class SysMessage
    {
        /// <summary>
        /// ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? PublishTime { get; set; }
        public bool? IsEnabled { get; set; }
    }
}
