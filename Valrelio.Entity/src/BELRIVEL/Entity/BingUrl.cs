using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// (Bing)Url对象
    /// </summary>
    public class BingUrl
    {
        /// <summary>
        /// 网站地图
        /// </summary>
        public string SiteUrl { get; set; } = "https://www.storefront.example";
        /// <summary>
        /// 文件URL
        /// </summary>
        public List<string> UrlList { get; set; }
    }
}
