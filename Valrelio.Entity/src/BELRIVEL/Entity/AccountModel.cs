using Valrelio.Entity;
using System;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 账户模型
    /// </summary>
    public class AccountModel : ValidationModel
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 账号（4-20位字母、数字，下划线组成）
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [Required(ErrorMessage = "姓名不能为空")]
        public string Name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public Gender? Gender { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 微信
        /// </summary>
        public string WeChat { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
    }
}
