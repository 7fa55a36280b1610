/*
 * User update input made of UserModel plus a required Id.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class UpdateUserInput : UserModel
    {
        [Required(ErrorMessage = "{0}不能为空")]
        public string Id { get; set; }
    }
}
