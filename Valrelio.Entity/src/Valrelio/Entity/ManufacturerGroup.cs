/*
 * Groups manufacturers under an Index key with a count; MfgCount is set on its own and is not
 * computed from MfgList.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ManufacturerGroup
    {
        /// <summary>
        /// 序列
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// 明细对象
        /// </summary>
        public List<ManufacturerEx> MfgList { get; set; }

        /// <summary>
        /// 总数
        /// </summary>
        public int MfgCount { get; set; }
    }
}
