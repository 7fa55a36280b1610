/*
 * Role extended with a HasRole flag set outside this class.
 */
namespace BELRIVEL.Entity
{
    public class RoleEx : Role
    {
        public bool HasRole { get; set; }
    }
}
