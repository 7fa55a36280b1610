/*
 * Wrapper holding the list of attribute facets.
 */
namespace Valrelio.Entity
{
    public class AttributesRespModel
    {
        public List<AttributesResp> Attributes { get; set; }
    }
}
