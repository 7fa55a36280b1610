namespace Valrelio.Entity
{
    /// <summary>
    /// 授权用户绑定账户
    /// </summary>
    public class BindAccountInputDto
    {
        /// <summary>
        /// 第三方用户ID
        /// </summary>
        public string TPUserID { get; set; }

        /// <summary>
        /// 标识
        /// 0 = 1688
        /// 1= Valrelio
        /// </summary>
        public int Referer { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
    }
}
