/*
 * Wrapper holding a list of attribute values with their counts.
 */
namespace Valrelio.Entity
{
    public class AttributesValuesListModel
    {
        /// <summary>
        /// 属性值
        /// </summary>
        public List<AttributesValuesModel> AttributesValues { get; set; }
    }
}
