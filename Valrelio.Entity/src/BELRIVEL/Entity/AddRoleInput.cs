/*
 * Role-creation input that adds the creating user's ID to the shared role fields.
 */
namespace BELRIVEL.Entity
{
    public class AddRoleInput: AddOrUpdateRoleInputBase
    {
        public string CreateUserId { get; set; }
    }
}
