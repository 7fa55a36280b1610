/*
 * Serializes as a sitemapindex root in the standard sitemap XML namespace, with one sitemap child
 * for each list entry.
 */
using System.Xml.Serialization;

namespace BELRIVEL.Entity.Dtos;

/// <summary>
/// 站点地图
/// </summary>
[XmlRoot("sitemapindex", Namespace = "http://www.sitemaps.org/schemas/sitemap/0.9")]
public class SiteMapXmlList
{
    /// <summary>
    /// XmlElement on a list writes its entries directly under the root, with no wrapping element.
    /// </summary>
    [XmlElement("sitemap")]
    public List<SiteMapXml> SiteMapDtos { get; set; } = new List<SiteMapXml>();
}
