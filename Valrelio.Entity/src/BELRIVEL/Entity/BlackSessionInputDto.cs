using Valrelio.Entity.Validation;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 会话黑名单model
    /// </summary>
    public class BlackSessionInputDto : ValidationModel
    {
        /// <summary>
        /// 会话
        /// </summary>
        [Required(ErrorMessage = "会话不能为空")]
        public string Session { get; set; }
    }
}
