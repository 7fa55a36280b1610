/*
 * Groups manufacturers under an index string; MfgCount is set separately and is not computed from
 * MfgList.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ManufacturerGroup
    {
        public string Index { get; set; }
        public List<ManufacturerEx> MfgList { get; set; }
        public int MfgCount { get; set; }
    }
}
