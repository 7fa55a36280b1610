/*
 * Request with one nullable CategoryID; null means no category was sent.
 */
namespace BELRIVEL.Entity;

public class CategoryParameter
{
    public int? CategoryID { get; set; }
}
