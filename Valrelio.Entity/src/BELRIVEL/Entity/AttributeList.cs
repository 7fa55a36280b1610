/*
 * One attribute name/value row for a product, with a nullable sort order and its type's name and
 * ID.
 */
namespace BELRIVEL.Entity;

public class AttributeList
{
    public string AttributeName { get; set; }
    public string AttributeValue { get; set; }
    public int? Sort { get; set; }
    public string TypeName { get; set; }
    public int? TypeID { get; set; }
}
