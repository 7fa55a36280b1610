/*
 * Sitemap url set for XmlSerializer. Each item is written as a url element under the root, with
 * loc, lastmod, changefreq, priority and an optional image child.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BELRIVEL.Entity
{
    [XmlRoot("urlset")]
    public class UrlSet
    {
        [XmlElement("url")]
        public List<UrlItem> Urls { get; set; }
    }

    public class UrlItem
    {
        public string loc { get; set; }
        /// <summary>
        /// Stamped with the local date, in year-month-day form, when the item is constructed rather
        /// than when it is written.
        /// </summary>
        public string lastmod { get; set; } = System.DateTime.Now.ToString("yyyy-MM-dd");

        public string changefreq { get; set; } = "daily";
        public string priority { get; set; } = "0.8";

        [XmlElement("imageimage")]
        public UrlItemImage image { get; set; }
    }


    public class UrlItemImage
    {
        [XmlElement("imageloc")]
        public string loc { get; set; }
    }
}
