/*
 * Maps CategoryProperty rows with five property strings per CategoryID; each starts as an empty
 * string rather than null, so a new object never carries a null property.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Serializable]
    [Table("CategoryProperty")]
    public class CategoryProperty
    {
        public int CategoryID { get; set; }
        public string Property1 { get; set; } = string.Empty;
        public string Property2 { get; set; } = string.Empty;
        public string Property3 { get; set; } = string.Empty;
        public string Property4 { get; set; } = string.Empty;
        public string Property5 { get; set; } = string.Empty;
    }
}
