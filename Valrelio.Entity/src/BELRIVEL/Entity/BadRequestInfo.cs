/*
 * Maps one logged abnormal request to the BadRequestInfo table: which route it hit, who sent it,
 * when, and the URL and parameters. IP, Country, Company and Contact start as empty strings, and
 * CreateTime as the construction time. Email, RequestUrl and RequestParams stay null until set.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 不正常请求记录
    /// </summary>
    [Table("BadRequestInfo")]
    public class BadRequestInfo
    {
        /// <summary>
        /// ID is the int primary key Chloe uses to find the row for updates and deletes.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>
        /// 调用接口
        /// </summary>
        public HttpRouteEnum RequestType { get; set; }
        /// <summary>
        /// 请求IP
        /// </summary>
        public string IP { get; set; } = "";
        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; } = "";
        /// <summary>
        /// 公司
        /// </summary>
        public string Company { get; set; } = "";
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; } = "";
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; } 
        /// <summary>
        /// 访问时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// 请求URL
        /// </summary>
        public string RequestUrl { get; set; }
        /// <summary>
        /// 请求参数Json
        /// </summary>
        public string RequestParams { get; set; }
    }
}
