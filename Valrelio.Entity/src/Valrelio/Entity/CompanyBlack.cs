/*
 * Chloe mapping of CompanyBlack, a table that holds only company names and declares no key.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "CompanyBlack")]
    public class CompanyBlack
    {
        public string CompanyName { get; set; }
    }
}
