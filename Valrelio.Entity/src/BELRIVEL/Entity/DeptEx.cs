/*
 * Department tree node. Leader, TypeN and the recursive Children list carry Chloe's NotMapped, so
 * queries leave them unset.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class DeptEx : Dept
    {
        /// <summary>
        /// 部门负责人
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string Leader { get; set; }
        [Chloe.Annotations.NotMapped]
        public string TypeN { get; set; }
        [Chloe.Annotations.NotMapped]
        public List<DeptEx> Children { get; set; }
    }
}
