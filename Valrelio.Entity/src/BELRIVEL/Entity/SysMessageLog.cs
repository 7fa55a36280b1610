using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 3D模型点击记录
    /// </summary>
    public class E3DClickRecord
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }

        /// <summary>
        /// 是否有3D模型
        /// </summary>
        public bool Has3DModel { get; set; }

        /// <summary>
        /// 访问者IP
        /// </summary>
        public string IP { get; set; } = string.Empty;

        /// <summary>
        /// 页面地址
        /// </summary>
        public string URL { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
