/*
 * Chloe mapping of a custom product category keyed by CategoryID, with display text, images, a
 * linked standard category and navigation and popular flags.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CustomCategory")]
    public class CustomCategory
    {
        /// <summary>
        /// 种类ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? CategoryID
        {
            // CategoryID is a nullable int, so a new object has no key until one is assigned or
            // read back.
            get;
            set;
        }

        /// <summary>
        /// 种类名称
        /// </summary>
        public string CategoryName
        {
            get;
            set;
        }

        /// <summary>
        /// 关联标准种类
        /// </summary>
        public string StandCategory
        {
            // StandCategory is a free string; this class does not check it against any category
            // list.
            get;
            set;
        }

        /// <summary>
        /// 图标Url
        /// </summary>
        public string IconPath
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
        /// 描述
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 是否导航显示
        /// </summary>
        public bool? InNavigation
        {
            // InNavigation and InPopular are nullable, so a row can hold null as well as true or
            // false, and readers must decide how null counts.
            get;
            set;
        }

        /// <summary>
        /// 是否为热门分类
        /// </summary>
        public bool? InPopular
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            // CreateTime and UpdateTime are nullable, and nothing in this class sets them, so
            // callers must stamp both.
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
