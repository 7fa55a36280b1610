/*
 * Serializes as a urlset root in the standard sitemap namespace, with one url child for each list
 * entry.
 */
using System.Xml.Serialization;

namespace BELRIVEL.Entity.Dtos;

[XmlRoot("urlset", Namespace = "http://www.sitemaps.org/schemas/sitemap/0.9")]
public class UrlSetXml
{
    [XmlElement("url")]
    public List<UrlItemXml> UrlItemDtos { get; set; } = new List<UrlItemXml>();
}
