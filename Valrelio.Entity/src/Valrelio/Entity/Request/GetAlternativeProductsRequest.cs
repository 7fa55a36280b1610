using TALVARIO.DB;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Request;
/// <summary>
/// 原厂替代请求类, 经过ES搜索, 查询相关替代产品, 包含 原厂替代品
/// </summary>
public class GetAlternativeProductsRequest : PageParam
{
    /// <summary>
    /// 原厂产品 ID
    /// </summary>
    [Required]
    public int ProductId { get; set; }

    /// <summary>
    /// 替代品制造商
    /// </summary>
    public List<string> AlternativeManufacturer { get; set; }

    /// <summary>
    /// 封装
    /// </summary>
    public List<string> Package { get; set; }

    /// <summary>
    /// 替代说明
    /// </summary>
    public List<string> AlternativeExplanation { get; set; }

    /// <summary>
    /// 代表元件产品的可购买阶段、周期性状态等信息
    /// </summary>
    public List<string> LifeCycle { get; set; }

    /// <summary>
    /// 综合风险
    /// </summary>
    public List<string> OverallRisk { get; set; }

    /// <summary>
    /// 原产地
    /// </summary>
    public List<string> ManufacturerArea { get; set; }
}
