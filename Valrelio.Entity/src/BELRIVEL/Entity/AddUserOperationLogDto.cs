using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 添加用户操作日志
    /// </summary>
    public class AddUserOperationLogDto
    {
        /// <summary>
        /// 操作明细
        /// </summary>
        [Required(ErrorMessage = "操作明细不能为空")]
        public string OperationDetail { get; set; }
    }
}
