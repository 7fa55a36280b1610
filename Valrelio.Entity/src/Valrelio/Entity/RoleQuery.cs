/*
 * Paged query filtering roles by role name.
 */
namespace Valrelio.Entity
{
    public class RoleQuery : BaseQuery
    {
        public string RoleName { get; set; }
    }
}
