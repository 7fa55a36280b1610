/*
 * Dictionary extended with its lines, which are kept out of Chloe's mapping.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class DictEx : Dict
    {
        [Chloe.Annotations.NotMapped]
        public List<DictLine> DictLineList { get; set; }
    }
}
