/*
 * Dict with its DictLine list, which Chloe leaves unmapped.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class DictEx : Dict
    {

        #region NotMapped
        [NotMapped]
        public List<DictLine> DictLineList { get; set; }
        #endregion
    }
}
