namespace Valrelio.Entity
{
    /// <summary>
    /// 创建用户邮箱模型
    /// </summary>
    public class AddUserInfoModel
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 行业
        /// </summary>
        public string Industry { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        public string JobFunction { get; set; }
    }
}
