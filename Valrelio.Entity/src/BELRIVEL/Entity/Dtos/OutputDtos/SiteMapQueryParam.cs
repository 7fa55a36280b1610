using BELRIVEL.RESTful;

namespace BELRIVEL.Entity.Dtos.OutputDtos;

public class SiteMapQueryParam : BaseQuery
{
    /// <summary>
    /// SiteMap类型
    /// </summary>
    public SiteMapTypeEnum? SiteMapType { get; set; }
  
    /// <summary>
    /// SiteMap文件名
    /// </summary>
    public string FileName { get; set; }

}
