/*
 * BadRequestInfo records one rejected request: its route type, URL, parameters and the visitor's
 * email, IP, country, company and contact. IP, Country, Company and Contact default to empty
 * strings, while Email, RequestUrl and RequestParams stay null until set. CreateTime is local time
 * at construction.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table("BadRequestInfo")]
    public class BadRequestInfo
    {
        public BadRequestInfo()
        {
        }

        /// <summary>
        /// ID
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }

        /// <summary>
        /// 请求类型
        /// </summary>
        public HttpRouteEnum RequestType { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 请求url
        /// </summary>
        public string RequestUrl { get; set; }

        /// <summary>
        /// 请求参数
        /// </summary>
        public string RequestParams { get; set; }
        /// <summary>
        /// IP地址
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
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
