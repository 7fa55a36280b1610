/*
 * Category name with a nullable count and no ID, listed in Info_CategoryRespModel.
 */
namespace BELRIVEL.Entity;

public class Info_CategoryResp
{
    public string Category { get; set; }
    public long? Number { get; set; }
}
