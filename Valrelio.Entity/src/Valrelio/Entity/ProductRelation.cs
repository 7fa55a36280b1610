/*
 * Maps ProductRelation rows that link an old Guid ID, brand and URL to a new int ID and brand for
 * the same part number.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "ProductRelation")]
    public class ProductRelation
    {
        public int? NewID { get; set; }
        public Guid? OldID { get; set; }
        public string PartNo { get; set; }
        public string NewMfg { get; set; }
        public string OldMfg { get; set; }
        public string OldUrl { get; set; }
    }
}
