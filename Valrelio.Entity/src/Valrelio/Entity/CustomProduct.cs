using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Shop product entry placed in a custom category.
    /// </summary>
    [Table(Name = "CustomProduct")]
    public class CustomProduct
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? ProductID
        {
            get;
            set;
        }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo
        {
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        public string MFG
        {
            get;
            set;
        }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string PicUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 特色显示
        /// </summary>
        public bool? IsFeatured
        {
            get;
            set;
        }

        /// <summary>
        /// 热门显示
        /// </summary>
        public bool? IsHot
        {
            get;
            set;
        }

        /// <summary>
        /// 热力值
        /// </summary>
        public int? Heat
        {
            get;
            set;
        }

        /// <summary>
        /// 新产品
        /// </summary>
        public bool? IsNew
        {
            get;
            set;
        }

        /// <summary>
        /// 所属分类
        /// </summary>
        public int CategoryID
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime
        {
            get;
            set;
        }
    }
}
