/*
 * BlackIP is a one-column table of blocked IP strings with no primary key attribute.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "BlackIP")]
    public class BlackIP
    {
        public string IP { get; set; }
    }
}
