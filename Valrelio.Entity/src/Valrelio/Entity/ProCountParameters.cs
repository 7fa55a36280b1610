/*
 * Count request with the same six filters as CategorySyncParameter and MFGSyncParameter, declared
 * again rather than shared.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProCountParameters
    {
        public string KeyWord { get; set; }
        public int? CategoryID { get; set; }
        public int? ParentID { get; set; }
        public List<int> MFGID { get; set; }
        public bool? IsPrecise { get; set; }

        public List<AttributeRequestModel> Attributes { get; set; }

    }
}
