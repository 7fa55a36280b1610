/*
 * Wraps the list of AttributesResp entries in one response object.
 */
namespace BELRIVEL.Entity;

public class AttributesRespModel
{
    public List<AttributesResp> Attributes { get; set; }
}
