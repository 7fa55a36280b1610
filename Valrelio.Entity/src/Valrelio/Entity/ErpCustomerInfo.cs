/*
 * Holds a customer record exchanged with the ERP: the tenant, company identity on both sides (a
 * string CompanyId and a nullable int ErpCompanyId), country, address and comment, the sales
 * representative, and one flat set of contact channels (contact name, email, telephone, QQ, Skype,
 * WeChat and other). MallCustomParamter carries the same company fields but holds the contact
 * channels per person in MallContact entries.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 客户信息
    /// </summary>
    public class ErpCustomerInfo
    {
        /// <summary>
        /// 公司业务类型
        /// </summary>
        public string TenantCode { get; set; }
        /// <summary>
        /// companyid
        /// </summary>
        public string CompanyId { get; set; }

        /// <summary>
        /// company name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// ERP公司ID
        /// </summary>

        public int? ErpCompanyId { get; set; }
        /// <summary>
        /// 国家
        /// </summary>

        public string Country { get; set; }

        /// <summary>
        /// 地址
        /// </summary>

        public string Address { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 销售代表
        /// </summary>
        public string SalerName { get; set; }
        /// <summary>
        /// contract name
        /// </summary>
        public string Contacts { get; set; }

        /// <summary>
        /// email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// telephone
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// qq
        /// </summary>
        public string QQ { get; set; }

        /// <summary>
        /// skype
        /// </summary>
        public string Skype { get; set; }

        /// <summary>
        /// other
        /// </summary>
        public string Other { get; set; }

        /// <summary>
        /// wechat
        /// </summary>
        public string Wechat { get; set; }
        /// <summary>
        /// ContactSaleName is kept separate from SalerName, just as ErpSalerDto keeps a customer
        /// salesperson id apart from a contact salesperson id.
        /// </summary>
        public string ContactSaleName { get; set; }
    }
}
