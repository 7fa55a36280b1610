/*
 * XML sitemap shapes for XmlSerializer. SiteMapIndex writes a sitemapindex root with sitemap
 * entries, and UrlSet writes a urlset root with url entries whose properties become element names
 * exactly as spelled.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Valrelio.Entity
{
    [XmlRoot("sitemapindex")] 
    public class SiteMapIndex
    {
        [XmlElement("sitemap")]
        public List<SiteMapItem> sitemaps { get; set; }
    }

    public class SiteMapItem
    {
        public string loc { get; set; }
    }

    [XmlRoot("urlset")]
    public class UrlSet
    {
        [XmlElement("url")]
        public List<UrlItem> Urls { get; set; }
    }

    public class UrlItem
    {
        public string loc { get; set; }

        [XmlElement("imageimage")]
        public UrlItemImage image { get; set; }

        /// <summary>
        /// Taken from the local clock as year-month-day when the item is created, not when it is
        /// serialized.
        /// </summary>
        public string lastmod { get; set; } = DateTime.Now.ToString("yyyy-MM-dd");
        public string changefreq { get; set; } = "daily";
        public string priority { get; set; } = "0.8";
    }

    public class UrlItemImage
    {
        [XmlElement("imageloc")]
        public string loc { get; set; }
    }
}
