namespace Valrelio.Entity
{
    /// <summary>
    /// 创建企业模型
    /// </summary>
    public class AddCompanyInfoModel
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 客户名
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// 客户姓
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactPhone { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public int CreateUserID { get; set; }
    }
}
