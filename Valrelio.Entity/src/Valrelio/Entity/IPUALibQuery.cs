/*
 * Query over the IP and user-agent library, filtered by both strings.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 爬虫特征库
    /// </summary>
    public class IPUALibQuery : BaseQuery
    {
        public string IpAddress { get; set; }
        public string UserAgent { get; set; }
    }
}
