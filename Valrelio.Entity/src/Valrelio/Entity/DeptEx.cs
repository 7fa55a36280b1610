/*
 * Dept extended for tree display: Children nests DeptEx nodes recursively, and Leader and TypeN
 * hold extra text that Chloe does not map.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class DeptEx : Dept
    {
        /// <summary>
        /// 主管名称
        /// </summary>
        [NotMapped]
        public string Leader
        {
            get; set;
        }
        /// <summary>
        /// 类型字段
        /// </summary>
        [NotMapped]
        public string TypeN { get; set; }

        /// <summary>
        /// 孩子节点
        /// </summary>
        [NotMapped]
        public List<DeptEx> Children { get; set; }
    }
}
