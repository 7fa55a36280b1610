using System.Xml.Serialization;

namespace BELRIVEL.Entity.Dtos;

[XmlRoot("url")]
public class UrlItemXml
{
    ///<sumary>
    ///URL
    ///</sumary>
    [XmlElement("loc")]
    public string Loc { get; set; }

    ///<sumary>
    ///最后修改时间
    ///</sumary>
    [XmlElement("lastmod")]
    public string LastMod { get; set; }

    ///<sumary>
    ///变更频率
    ///</sumary>
    [XmlElement("changefreq")]
    public string ChangeFreq { get; set; }

    ///<sumary>
    ///优先级
    ///</sumary>
    [XmlElement("priority")]
    public string Priority { get; set; }
}
