namespace Valrelio.Entity
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public class ChangePwdInputDto
    {
        /// <summary>
        /// 密码
        /// </summary>
        public string OldPassword { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { get; set; }
    }
}
