using Valrelio.Entity;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 邮件模型
    /// </summary>
    public class TemplateMessage
    {
        /// <summary>
        /// 模板编码( 如果为空，则根据RegSite获取模板编码)
        /// </summary>
        public string TemplateCode { get; set; }
        /// <summary>
        /// 发件人
        /// </summary>
        public string FromAccount { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public string ToAccount { get; set; }

        /// <summary>
        /// 接收人昵称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 报价单编号
        /// </summary>
        public string BomNo { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string VerifyCode { get; set; }

        /// <summary>
        /// 跳转链接
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 附件列表
        /// </summary>
        public List<string> FileList { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 公司编号
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 抄送邮箱
        /// </summary>
        public string CCEmail { get; set; }

        /// <summary>
        /// 业务员
        /// </summary>
        public string SalerName { get; set; }

        /// <summary>
        /// 业务员Skype
        /// </summary>
        public string Skype { get; set; }

        /// <summary>
        /// 传真
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 订单
        /// </summary>
        public BomMaster BomMaster { get; set; }

        /// <summary>
        /// 报价明细列表
        /// </summary>
        public List<BomDetail> BomDetailList { get; set; }

        /// <summary>
        /// 商城订单
        /// </summary>
        public SalesOrderEx Order { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// 支付账户
        /// </summary>
        public string PaymentAccount { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal? PaymentAmount { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime? PaymentTime { get; set; }
        /// <summary>
        /// 支付交易号
        /// </summary>
        public string TransactionID { get; set; }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 域名
        /// </summary>
        public int? RegSite { get; set; }
    }
}
