/*
 * Category rows with a non-nullable TotalCount and the parent category name.
 */
namespace BELRIVEL.Entity;

public class Info_CategoryRespModel
{
    public List<Info_CategoryResp> Info_CategoryResps { get; set; }
    public Int64 TotalCount { get; set; }
    public string ParentCategory { get; set; }
}
