/*
 * Wraps one ProductModel together with a PrefixImg string.
 */
namespace BELRIVEL.Entity;

public class DatailsModel
{
    public ProductModel ProductModel { get; set; }
    public string PrefixImg { get; set; }
}
