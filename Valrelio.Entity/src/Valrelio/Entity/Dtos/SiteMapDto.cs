using System.Collections.Generic;
using System.Text.Json.Serialization;
using Valrelio.Entity.Enums;
using System.Xml.Serialization;

namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// Root element and namespace of a sitemap index. XmlSerializer writes them as given, so
    /// renaming them changes the output document.
    /// </summary>
    [XmlRoot("sitemapindex", Namespace = "http://www.sitemaps.org/schemas/sitemap/0.9")]
    public class SiteMapXmlList
    {
        [XmlElement("sitemap")]
        public List<SiteMapXml> SiteMapDtos { get; set; } = new List<SiteMapXml>();
    }

    /// <summary>
    /// This XmlRoot only applies when SiteMapXml is serialized alone. Inside the index, the element
    /// name comes from the XmlElement on the list.
    /// </summary>
    [XmlRoot("sitemap")]
    public class SiteMapXml
    {
        [XmlElement("loc")]
        public string Loc { get; set; }
        [XmlElement("lastmod")]
        public string LastMod { get; set; }
    }
    /// <summary>
    /// Root urlset element in the sitemap namespace. Each list item is written as a url element.
    /// </summary>
    [XmlRoot("urlset", Namespace = "http://www.sitemaps.org/schemas/sitemap/0.9")]
    public class UrlSetXml
    {
        [XmlElement("url")]
        public List<UrlItemXml> UrlItemDtos { get; set; } = new List<UrlItemXml>();
    }

    /// <summary>
    /// LastMod, ChangeFreq and Priority are strings, so their format is not checked here.
    /// </summary>
    [XmlRoot("url")]
    public class UrlItemXml
    {

        /// <summary>
        /// 此网址 <br />
        /// 最大长度 2048
        /// </summary>
        [XmlElement("loc")]
        public string Loc { get; set; }

        /// <summary>
        /// 跟该地址有关网页最后一次修改时间
        /// </summary>
        [XmlElement("lastmod")]
        public string LastMod { get; set; }

        /// <summary>
        /// 可选，表示预计网页的变化频率 <br />
        /// 如果可能的话，网络爬虫就会参考该值。 <br />
        /// 预计的修改频率 <br />
        /// Always <br />
        /// Hourly <br />
        /// Daily <br />
        /// Weekly <br />
        /// Monthly <br />
        /// Yearly <br />
        /// Never
        /// </summary>
        [XmlElement ("changefreq")]
        public string ChangeFreq { get; set; }
        /// <summary>
        /// 可选，表示该网址相对于其他网址的重要性<br />
        /// 此值可被搜索引擎用于爬取一个网站中的相关新页面 <br />
        /// 取值范围0.0至1.0，默认值0.5
        /// </summary>
        [XmlElement("priority")]
        public string Priority { get; set; }
    }
}
