/*
 * Wraps the list of CategoryResp rows in one response object.
 */
namespace BELRIVEL.Entity;

public class CategoryRespModel
{
    public List<CategoryResp> CategoryResps { get; set; }
}
