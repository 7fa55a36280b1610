/*
 * Carries the e-mail address for a new subscription.
 */
namespace BELRIVEL.Entity
{
    public class AddSubscribeModel
    {
        /// <summary>
        /// 订阅的邮箱
        /// </summary>
        public string Email { get; set; }
    }
}
