/*
 * Request for comparing several parts, each named by product ID, part number and manufacturer,
 * with a limit on results.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Request;

/// <summary>
/// Limit defaults to Constant.Size50, which is 50; a caller that sends null replaces that default
/// with null.
/// </summary>
public class CompareAlternativeProductRequest
{
    /// <summary>
    /// 产品列表（既要制造商都要型号）
    /// </summary>
    public List<AlternativeProductParam> ProductParams { get; set; }

    /// <summary>
    /// 接口返回的数量限制（默认为 50 ，最大支持 100）
    /// </summary>
    public int? Limit { get; set; } = Constant.Size50;
}

/// <summary>
/// 替代品参数类（组 compareProductIdStr）
/// </summary>
[Serializable]
public class AlternativeProductParam
{
    //用于编辑比对
    public int    ProductId { get; set; }
    public string PartNo       { get; set; }
    public string Manufacturer { get; set; }
}
