namespace BELRIVEL.Entity.Dtos.OutputDtos;

/// <summary>
/// 产品详情输出Dtos
/// </summary>
public class ProductInfoDto
{
    /// <summary>
    /// 产品对象
    /// </summary>
    public ProductEx Product { get; set; }
    /// <summary>
    /// 图册
    /// </summary>
    public List<string> PicList { get; set; }

    /// <summary>
    /// 重定向url
    /// </summary>
    public string RedirectUrl { get; set; }

    /// <summary>
    /// TDK 
    /// </summary>
    public TDKMap TDKMap { get; set; }
}
