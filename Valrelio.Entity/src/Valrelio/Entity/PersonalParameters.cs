/*
 * Profile update request; every field, including OldPassword and NewPassword, is a nullable string
 * that may be omitted.
 */
namespace Valrelio.Entity
{
    public class PersonalParameters
    {

        public string? NiceName { get; set; }
        
        public string? Industry { get; set; }
        
        public string? JobFunction { get; set; }
        
        public string? OldPassword { get; set; }
        
        public string? NewPassword { get; set; }
        
    }
}
