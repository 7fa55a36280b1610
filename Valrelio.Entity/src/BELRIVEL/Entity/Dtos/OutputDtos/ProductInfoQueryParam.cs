using BELRIVEL.Entity.Configs.OutputDtos;
using BELRIVEL.Entity.Dtos.InputDtos;
namespace BELRIVEL.Entity.Dtos.OutputDtos;

public class ProductInfoQueryParam
{
    public int? ProductID { get; set; }

    /// <summary>
    /// PartNo
    /// </summary>
    public string PartNo { get; set; }

    /// <summary>
    /// 品牌商品名称 ProductEx = manufacturerEx
    /// </summary>
    public string MFG { get; set; }

    /// <summary>
    /// 商品价格
    /// </summary>
    public bool IsNeedPrice { get; set; } = true;

    public bool IsNeedMfg { get; set; } = true;

    public bool IsNeedUrl { get; set; } = true;
}
