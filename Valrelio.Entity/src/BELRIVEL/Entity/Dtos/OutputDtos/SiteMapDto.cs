namespace BELRIVEL.Entity.Dtos.OutputDtos;

public class SiteMapDto
{
    public Guid? SiteMapID { get; set; }

    /// <summary>
    /// 文件序号
    /// </summary>
    public int? FileNo { get; set; }

    /// <summary>
    /// 文件名
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// 创建日期
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// Url数量
    /// </summary>
    public int UrlCount { get; set; }

    /// <summary>
    /// 类型
    /// </summary>
    public int SiteMapType { get; set; }

}
