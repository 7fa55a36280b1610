/*
 * Paged attribute-table query filtered by keyword, category, parent, manufacturer IDs, IsPrecise
 * and attribute filters.
 */
namespace BELRIVEL.Entity;

public class AttributeTableParameters
{
    /// <summary>
    /// Limit and Page are plain ints, so when absent from the input they become zero.
    /// </summary>
    public int Limit { get; set; }
    public int Page { get; set; }
    public string KeyWord { get; set; }
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public List<int> MFGID { get; set; }

    public bool? IsPrecise { get; set; }

    /// <summary>
    /// Attributes starts as an empty list; it becomes null only if the JSON sets it to null.
    /// </summary>
    public List<AttributeRequestModel> Attributes { get; set; } = new List<AttributeRequestModel>();
}
