/*
 * Card payment details held as plain strings: payer first and last name, card number, card type,
 * CVV and expiration; nothing in the class checks their format or length.
 */
namespace Valrelio.Entity
{
    public class CreditCard
    {
        /// <summary>
        /// 付款人名字
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// 付款人姓氏
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// 银行卡号码
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// 银行卡类型
        /// </summary>
        public string CardType { get; set; }

        /// <summary>
        /// 银行卡验证码
        /// </summary>
        public string CVV { get; set; }

        /// <summary>
        /// 银行卡有效期
        /// </summary>
        public string Expiration { get; set; }
    }
}
