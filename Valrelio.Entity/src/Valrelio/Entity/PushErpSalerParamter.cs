namespace Valrelio.Entity
{
    /// <summary>
    /// Salesperson data sent to the ERP; Code is the account in the linked system and all four
    /// fields are plain strings that may be null.
    /// </summary>
    public class PushErpSalerParamter
    {
        /// <summary>
        /// 对接系统账号
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
    }
}
