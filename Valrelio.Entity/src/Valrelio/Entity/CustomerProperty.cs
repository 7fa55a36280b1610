/*
 * Customer property record keyed by an int CompanyId, with category, property, level and credit
 * fields. It has no Table attribute, and every string starts empty rather than null.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    public class CustomerProperty
    {
        [Column(IsPrimaryKey = true)]
        public int CompanyId { get; set; }
        public int Category { get; set; }
        public string CategoryDesc { get; set; }= string.Empty;
        public string CustomerPropId { get; set; }= string.Empty;
        public string CustomerPropCode { get; set; } = string.Empty;
        public string CustomerPropTitle { get; set; } = string.Empty;
        public int LevelId { get; set; }
        public string LevelTitle { get; set; } = string.Empty;
        /// <summary>
        /// IsCredit here is an int, not a bool as on Company.
        /// </summary>
        public int IsCredit { get; set; }
        public string CreditDetail { get; set; } = string.Empty;
    }
}
