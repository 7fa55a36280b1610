namespace Valrelio.Entity
{
    /// <summary>
    /// 流量来源信息
    /// </summary>
    public class TrafficSourceDto
    {
        /// <summary>
        /// 来源
        /// </summary>
        public string Referrer { get; set; }=string.Empty;

        /// <summary>
        /// 流量页面链接
        /// </summary>
        public string Location { get; set; } = string.Empty;
    }
}
