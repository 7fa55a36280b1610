/*
 * Bundles a User, a Company, and old and new password strings.
 */
namespace Valrelio.Entity
{
    public class ProfileOutputDto
    {

        public User User { get; set; }
        public Company Company { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
