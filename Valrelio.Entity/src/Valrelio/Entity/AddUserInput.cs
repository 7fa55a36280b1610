/*
 * UserModel plus a required password of 6 to 15 characters; in the message, {2} and {1} render as
 * 6 and 15.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class AddUserInput : UserModel
    {
        [Required(ErrorMessage = "密码不能为空")]
        [StringLength(15, ErrorMessage = "密码必须是{2}-{1}位", MinimumLength = 6)]
        public string Password { get; set; }
    }
}
