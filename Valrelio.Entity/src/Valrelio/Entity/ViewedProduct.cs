using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 浏览过的商品
    /// </summary>
    [Chloe.Annotations.Table(Name = "ViewedProduct")]
    public class ViewedProduct
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// 浏览时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 浏览次数
        /// </summary>
        public int? Views { get; set; }
    }
}
