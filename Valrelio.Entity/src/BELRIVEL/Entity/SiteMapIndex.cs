/*
 * Sitemap index for XmlSerializer; XmlElement writes each item as a sitemap element directly under
 * the root, with a loc child and no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace BELRIVEL.Entity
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
}
