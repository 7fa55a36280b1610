namespace Valrelio.Entity
{
    /// <summary>
    /// 添加订阅用户模型
    /// </summary>
    public class AddSubscribeModel
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
    }
}
