/*
 * Pairs two company IDs with a soft-delete flag; no property is marked as the primary key.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("CompanyRelation")]
    public class CompanyRelation
    {
        public Guid? CompanyID_A { get; set; }
        public Guid? CompanyID_B { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
