/*
 * Carries one customer as a message: the company, identified by TenantCode, the shop-side
 * CompanyId and the nullable ErpCompanyId, with country, address, phone, sales representative,
 * creation time and two free-text fields, Comment and Remark, plus a list of MallContact entries.
 * It repeats the company fields of ErpCustomerInfo but moves the contact channels into a
 * per-person list, so one message can carry several contacts, each with its own sales
 * representative, position and creation time.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 消息传输
    /// </summary>
   public class MallCustomParamter
    {
        /// <summary>
        /// 公司业务类型
        /// </summary>
        public string TenantCode { get; set; }
        /// <summary>
        /// mall中的账户id
        /// </summary>
        public string CompanyId { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 客户国家
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// ERP公司ID
        /// </summary>
        public int? ErpCompanyId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 销售代表
        /// </summary>
        public string SalerName { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// Items may be null or empty, since nothing here requires a contact. The company-level
        /// SalerName is separate from each contact's SalerName.
        /// </summary>
        public List<MallContact> Items { get; set; }
    }


    /// <summary>
    /// Holds one contact person of the company: name, email, telephone, messaging handles, position
    /// and creation time, with its own SalerName.
    /// </summary>
    public class MallContact
    {
        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string Contacts { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 销售代表
        /// </summary>
        public string SalerName { get; set; }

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
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// 职位
        /// </summary>
        public string Position { get; set; }
    }
}
