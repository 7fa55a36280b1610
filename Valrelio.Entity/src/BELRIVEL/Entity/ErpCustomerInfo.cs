namespace BELRIVEL.Entity
{
    public class ErpCustomerInfo
    {
        /// <summary>
        /// 商城租户编码
        /// </summary>
        public string TenantCode { get; set; }
        /// <summary>
        /// 商城客户Id
        /// </summary>
        public string CompanyId { get; set; }
        /// <summary>
        /// 商城客户名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// Erp客户Id
        /// </summary>
        public int? ErpCompanyId { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 公司地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 客户所属业务员
        /// </summary>
        public string SalerName { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contacts { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// QQ
        /// </summary>
        public string QQ { get; set; }
        /// <summary>
        /// Skype
        /// </summary>
        public string Skype { get; set; }
        /// <summary>
        /// 其他
        /// </summary>
        public string Other { get; set; }
        /// <summary>
        /// 微信
        /// </summary>
        public string Wechat { get; set; }
        /// <summary>
        /// 联系人所属业务员
        /// </summary>
        public string ContactSaleName { get; set; }
    }
}
