/*
 * One attribute filter: a name and the values accepted for it.
 */
namespace Valrelio.Entity
{
    public class AttributeRequestModel
    {
        public string AttributeName { get; set; }
        public List<string> AttributeValues { get; set; }
    }
}
