/*
 * BlackIps has the same single IP column as BlackIP but maps to a different table.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "BlackIps")]
    public class BlackIps
    {
        public string IP { get; set; }
    }
}
