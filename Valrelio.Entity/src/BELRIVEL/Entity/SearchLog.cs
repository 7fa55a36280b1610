using System;
using Chloe.Annotations;
namespace BELRIVEL.Entity
{
    [Table("Log_Search")]
    public class SearchLog
    {
        /// <summary>
        /// 日志ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int LogId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public Guid? GCompanyID { get; set; }
        /// <summary>
        /// 搜索来源
        /// 1顶部搜索
        /// 2.品牌型号
        /// 3右上方
        /// 4导航里
        /// 5报价返回
        /// 6商城顶部
        /// 7商城搜索
        /// 8商城下载
        /// 9商城价格
        /// 10产品页关键词
        /// 11产品价格搜索
        /// 12附带产品页
        /// </summary>
        public int? SourceType { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get; set; }
        public Guid? ProductGuid { get; set; }
        public string Brand { get; set; }
        public string ProductType { get; set; }
        /// <summary>
        /// 来源页
        /// </summary>
        public string Url { get; set; }
        public string IPAddress { get; set; }
        public string UserAgent { get; set; }
        public string Country { get; set; }
        public string CreateAccount { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
