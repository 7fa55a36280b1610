/*
 * Comparison row for one alternative part: core fields first, then optional extras that the source
 * may leave unset, such as category, attributes, pictures, datasheet and RoHS flag.
 */

namespace Valrelio.Entity.Response;

public class CompareAlternativeProduct
{
    public int?   ProductId   { get; set; }
    public string PartNo      { get; set; }
    public string Manufacturer        { get; set; }
    public string ManufacturerArea    { get; set; }
    public int? ManufacturerId { get; set; }
    public string Package             { get; set; }
    public string AlternativeExplanation { get; set; }
    public string LifeCycle           { get; set; }
    public string OverallRisk         { get; set; }

    // 扩展字段, 接口可能不会给与赋值
    public string EnName { get; set; }
    public string Description { get; set; }
    public int? CategoryId { get; set; }
    public string CategoryName { get; set; }
    public int? ParentCategoryId { get; set; }
    public string ParentCategoryName { get; set; }
    /// <summary>
    /// Attributes and PicList start as null, not empty, so readers must check them before
    /// iterating.
    /// </summary>
    public List<AttributeOutputDto> Attributes { get; set; }
    public List<string> PicList { get; set; }
    public string PdfName { get; set; }
    public string PdfUrl { get; set; }
    /// <summary>
    /// Nullable so that an unknown RoHS status stays distinct from false.
    /// </summary>
    public bool? IsRoHS { get; set; }
    public string PicUrl { get; set; } // 接口没给, 作为字段预防性留着
}
