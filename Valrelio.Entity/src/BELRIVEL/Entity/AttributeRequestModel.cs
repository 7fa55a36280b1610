/*
 * Filter on one attribute: its name and the values requested for it.
 */
namespace BELRIVEL.Entity;

public class AttributeRequestModel
{
    public string AttributeName { get; set; }
    public List<string> AttributeValues { get; set; }
}
