/*
 * One attribute with its count and value breakdown; Sort and TypeID are non-nullable, so when
 * absent from the input they stay zero.
 */
namespace BELRIVEL.Entity;

public class AttributesResp
{
    public string Name { get; set; }
    public long? Number { get; set; }
    public List<AttributesValuesModel> AttributesValues { get; set; }
    public int Sort { get; set; }
    public int TypeID { get; set; }
    public string TypeName { get; set; }
}
