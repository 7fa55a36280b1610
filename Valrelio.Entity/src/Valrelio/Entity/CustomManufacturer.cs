/*
 * Chloe mapping of a custom manufacturer keyed by MfgID, with a sort number, a name and navigation
 * and featured flags.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "CustomManufacturer")]
    public class CustomManufacturer
    {
        /// <summary>
        /// 制造商ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? MfgID
        {
            get;
            set;
        }

        /// <summary>
        /// 原厂字母排序
        /// </summary>
        public int? SerialNo
        {
            // SerialNo is nullable, so rows without an ordering value hold null, and sorts must
            // handle that.
            get;
            set;
        }

        /// <summary>
        /// 制造商
        /// </summary>
        public string MfgName
        {
            get;
            set;
        }

        /// <summary>
        /// 是否导航显示
        /// </summary>
        public bool? InNavigation
        {
            // InNavigation and InFeatured are nullable booleans; null is a third state distinct
            // from false.
            get;
            set;
        }

        /// <summary>
        /// 是否特色显示
        /// </summary>
        public bool? InFeatured
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            // Neither timestamp is set by this class, so callers must fill CreateTime and
            // UpdateTime.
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
