using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    [Table(Name = "Setting")]
    public class Setting
    {
        [Column(IsPrimaryKey = true)]
        public string SettingID { get; set; }
        /// <summary>
        /// 系统版本
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 上传文件类型，'多个英文,分开
        /// </summary>
        public string UploadFileType { get; set; }
        /// <summary>
        /// 邮件服务器地址
        /// </summary>
        public string MailServerAddress { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public string MailServerPort { get; set; }
        /// <summary>
        /// 邮子箱账户
        /// </summary>
        public string MailAccount { get; set; }
        /// <summary>
        /// 邮件密码
        /// </summary>
        public string MailPassword { get; set; }
        /// <summary>
        /// 是否SSL
        /// </summary>
        public bool? IsSSL { get; set; }
        /// <summary>
        /// 使用测试金额
        /// </summary>
        public bool? UseTestAmount { get; set; }
        /// <summary>
        /// 信用卡阀值
        /// </summary>
        public int? CreditCardThreshold { get; set; }
        /// <summary>
        /// PayPal阀值
        /// </summary>
        public int? PayPalThreshold { get; set; }
        /// <summary>
        /// 是否自动添加爬虫
        /// </summary>
        public bool? AutoAddCrawler { get; set; }
        public int? MaxVisitsPerIPDay { get; set; }

        /// <summary>
        /// 是否验证搜索引擎爬虫
        /// </summary>
        public bool? VerifyBot { get; set; }


        /// <summary>
        /// 供应链平均毛利
        /// </summary>
        public decimal? GrossMargin { get; set; }

        /// <summary>
        /// 过滤的品牌
        /// </summary>
        public string FilteredBrands { get; set; }

        /// <summary>
        /// 是否启用访问量追踪
        /// </summary>
        public bool? EnabledTrace { get; set; }

        public string SalerIDs { get; set; }
        /// <summary>
        /// 伪静态Url排除关键词
        /// </summary>
        public string ExcludedKeywords { get; set; }
        /// <summary>
        /// 访问验证后数量
        /// </summary>
        public int? AccessVerifyThreshold { get; set; }
    }
}
