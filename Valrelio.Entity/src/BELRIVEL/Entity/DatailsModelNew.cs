/*
 * Combined detail-page payload: product details, related products, other includes, replacements,
 * popular products, PrefixImg and a redirect target.
 */
namespace BELRIVEL.Entity;

public class DatailsModelNew
{
    public DatailsModel DatailsDto { get; set; }
    public RelatedProductModel RelatedProductDto { get; set; }
    public OtherInclude OtherIncludeDto { get; set; }
    public Replacements ReplacementDto { get; set; }
    public string PrefixImg { get; set; }

    /// <summary>
    /// PopProducts starts as an empty list, so callers can add items without a null check.
    /// </summary>
    public List<PopProduct> PopProducts { get; set; }= new List<PopProduct>();
    public RedirectProductModel RedirectProductModel { get; set; }
}
