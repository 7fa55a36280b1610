/*
 * Paged query filtering user agents by name.
 */
namespace Valrelio.Entity
{
    public class UserAgentQuery : BaseQuery
    {
        public string Name { get; set; }
    }
}
