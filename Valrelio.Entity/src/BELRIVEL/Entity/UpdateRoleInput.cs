/*
 * Role-update input; Required makes validation reject a null, empty or whitespace Id.
 */
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    public class UpdateRoleInput: AddOrUpdateRoleInputBase
    {
        [Required(ErrorMessage = "{0}不能为空")]
        public string Id { get; set; }
    }
}
