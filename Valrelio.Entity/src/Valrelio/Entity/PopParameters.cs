/*
 * Paged request filtered by CategoryID values sent as strings, not ints.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PopParameters
    {
        public List<string> CategoryID { get; set; }
        public int? Limit {get;set;}
        public int? Page {get;set;}
    }
}
