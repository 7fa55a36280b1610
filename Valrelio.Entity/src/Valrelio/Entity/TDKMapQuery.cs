/*
 * Paged query over TDK map entries: optional TDK ID, parent and category names, custom name,
 * params, URL, MFG and description.
 */
using System;

namespace Valrelio.Entity
{
    public class TDKMapQuery : BaseQuery
    {
        public Guid? TDKID { get; set; }
        public string ParentName { get; set; }
        public string CategoryName { get; set; }
        public string CustomName { get; set; }
        public string Params { get; set; }
        public string URL { get; set; }
        public string MFG { get; set; }
        public string Description { get; set; }
    }
}
