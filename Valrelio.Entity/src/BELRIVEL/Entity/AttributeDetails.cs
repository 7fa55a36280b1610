/*
 * One attribute name paired with the full list of its values.
 */
namespace BELRIVEL.Entity;

public class AttributeDetails
{
    public string Name { get; set; }
    public List<string> Values { get; set; }
}
