using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Dictionary header. Its entries are DictLine rows.
    /// </summary>
    [Table("Dict")]
    public class Dict
    {
        [Column(IsPrimaryKey = true)]
        public Guid? DictID { get; set; }

        /// <summary>
        /// 字典代码
        /// </summary>
        public string DictCode { get; set; }

        /// <summary>
        /// 字典名称
        /// </summary>
        public string DictName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
