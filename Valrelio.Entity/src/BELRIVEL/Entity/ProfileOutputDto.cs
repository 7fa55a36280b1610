/*
 * Bundles a user and their company with an old and a new password for a profile edit.
 */
namespace BELRIVEL.Entity
{
    public class ProfileOutputDto
    {
        public User User { get; set; }
        public Company Company { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
