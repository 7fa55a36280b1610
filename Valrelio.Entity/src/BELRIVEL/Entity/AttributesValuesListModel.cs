/*
 * Wraps a bare list of attribute values with their counts.
 */
namespace BELRIVEL.Entity;

public class AttributesValuesListModel
{
    public List<AttributesValuesModel> AttributesValues { get; set; }
}
