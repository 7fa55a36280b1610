/*
 * Role update request that adds the role Id, which validation requires to be non-null.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class UpdateRoleInput : AddOrUpdateRoleInputBase
    {
        [Required(ErrorMessage = "{0}不能为空")]
        public string Id { get; set; }
    }
}
