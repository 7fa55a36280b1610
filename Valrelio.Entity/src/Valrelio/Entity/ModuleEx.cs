/*
 * Module together with its ModuleMap list.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ModuleEx : Module
    {
        public List<ModuleMap> MapList { get; set; }
    }
}
