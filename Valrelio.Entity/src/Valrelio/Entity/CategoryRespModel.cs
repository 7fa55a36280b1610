/*
 * Wrapper holding a list of category results.
 */
namespace Valrelio.Entity
{
    public class CategoryRespModel
    {
        public List<CategoryResp> CategoryResps { get; set; }
    }
}
