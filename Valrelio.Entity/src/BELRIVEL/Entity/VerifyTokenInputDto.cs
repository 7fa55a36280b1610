namespace Valrelio.Entity
{
    /// <summary>
    /// Token
    /// </summary>
    public class VerifyTokenInputDto
    {
        /// <summary>
        /// 第三方用户ID
        /// </summary>
        public string TPUserID { get; set; }

        /// <summary>
        /// Token内容
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 标识
        /// 0 = 1688
        /// 1= Valrelio
        /// </summary>
        public int Referer { get; set; }
    }
}
