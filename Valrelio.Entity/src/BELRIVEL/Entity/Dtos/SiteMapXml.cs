using System.Xml.Serialization;

namespace BELRIVEL.Entity.Dtos;
/// <summary>
/// 站点地图 xml model
/// </summary>
[XmlRoot("sitemap")]
public class SiteMapXml
{
    /// <summary>
    /// 文件地址
    /// </summary>
    [XmlElement("loc")]
    public string Loc { get; set; }
    /// <summary>
    /// 修改时间
    /// </summary>
    [XmlElement("lastmod")]
    public string LastMod { get; set; }
}
