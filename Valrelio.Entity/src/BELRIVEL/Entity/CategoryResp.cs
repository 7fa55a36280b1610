/*
 * Category row with its count and parent; CategoryID and ParentID are non-nullable, so when absent
 * they default to zero.
 */
namespace BELRIVEL.Entity;

public class CategoryResp
{
    public string Category { get; set; }
    public int CategoryID { get; set; }
    public long? CategoryNumber { get; set; }
    public int ParentID { get; set; }
    public string ParentCategory { get; set; }
}
