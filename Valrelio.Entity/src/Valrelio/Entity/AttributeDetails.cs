/*
 * One attribute name together with all of its values.
 */
namespace Valrelio.Entity
{
    public class AttributeDetails
    {
        public string Name { get; set; }
        public List<string> Values { get; set; }
    }
}
