/*
 * Module extended with its list of module maps.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ModuleEx : Module
    {
        /// <summary>
        /// 模块关联关系
        /// </summary>
        public List<ModuleMap> MapList { get; set; }
    }
}
