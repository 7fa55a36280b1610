using System;
using Chloe.Annotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 品牌产品主搜索表
    /// </summary>
    [Table(Name = "SEOkeyword")]
    public class SEOkeyword
    {
        /// <summary>
        /// 主搜索ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey=true)]
        public int KID { get; set; }
        /// <summary>
        /// 主关键词
        /// </summary>
        public string SKeyword { get; set; }
        /// <summary>
        /// 匹配关键词
        /// </summary>
        public string PKeyword { get; set; }
        /// <summary>
        /// 调整地址
        /// </summary>
        public string LinkUrl { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
