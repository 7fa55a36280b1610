/*
 * Generic result holding a nullable integer code and a message string.
 */
namespace BELRIVEL.Entity;

public class BusinessResponse
{
    public int? Code { get; set; }

    public string Message { get; set; }
}
