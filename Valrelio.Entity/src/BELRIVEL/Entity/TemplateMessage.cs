/*
 * Collects every value an outgoing e-mail template may need. That covers the template code,
 * sender, receiver and CC addresses, member login and contact, and the BOM header and lines. It
 * also covers the full order, payment method, account, amount, time and transaction ID, company
 * details, country, currency and registration site. Nothing is required or initialized, so a
 * sender fills only the fields its message uses and the rest stay null; FileList likewise stays
 * null when there are no attachments. Order is a SalesOrderEx, so its lines, addresses and
 * payments travel with it.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// PaymentAmount here is a nullable decimal, while SalesOrderEx and PaymentResult hold amounts
    /// as strings, so copying between them needs parsing and a null check. CCEmail is a single
    /// string, not a list.
    /// </summary>
    public class TemplateMessage
    {
        #region 通用参数
        /// <summary>
        /// 模板编码.
        /// </summary>
        public string TemplateCode { get; set; }
        /// <summary>
        /// 发送邮箱地址.
        /// </summary>
        public string FromAccount { get; set; }
        /// <summary>
        /// 接收邮箱地址.
        /// </summary>
        public string ToAccount { get; set; }
        /// <summary>
        /// 会员登录名.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 联系人.
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 登录密码.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// BOM单号.
        /// </summary>
        public string BomNo { get; set; }
        /// <summary>
        /// 订单编号.
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 邮箱验证码.
        /// </summary>
        public string VerifyCode { get; set; }
        /// <summary>
        /// 链接地址.
        /// </summary>
        public string LinkUrl { get; set; }
        /// <summary>
        /// 附件列表.
        /// </summary>
        public List<string> FileList { get; set; }
        /// <summary>
        /// 公司名.
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 公司代码.
        /// </summary>
        public string CompanyCode { get; set; }
        /// <summary>
        /// 公司电话.
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 公司Email.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 公司业务员.
        /// </summary>
        public string SalerName { get; set; }
        /// <summary>
        /// Skype
        /// </summary>
        public string Skype { get; set; }

        /// <summary>
        /// Sits with Telephone, Email and Skype as a company contact field and, like them, is plain
        /// text with no format check.
        /// </summary>
        public string Fax { get; set; }
        /// <summary>
        /// 备注.
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// BOM列表.
        /// </summary>
        public BomMaster BomMaster { get; set; }
        /// <summary>
        /// Bom明细内容.
        /// </summary>
        public List<BomDetail> BomDetailList { get; set; }
        /// <summary>
        /// 销售订单.
        /// </summary>
        public SalesOrderEx Order { get; set; }
        /// <summary>
        /// 发送内容.
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 公告标题.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 支付方式.
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// 支付账号.
        /// </summary>
        public string PaymentAccount { get; set; }

        /// <summary>
        /// 支付金额.
        /// </summary>
        public decimal? PaymentAmount { get; set; }
        /// <summary>
        /// 支付时间.
        /// </summary>
        public DateTime? PaymentTime { get; set; }
        /// <summary>
        /// 交易单号.
        /// </summary>
        public string TransactionID { get; set; }
        /// <summary>
        /// 国家.
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 币种.
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 注册站点 .
        /// </summary>
        public int? RegSite { get; set; }

        /// <summary>
        /// CC邮件.
        /// </summary>
        public string CCEmail { get; set; }
        #endregion
    }
}
