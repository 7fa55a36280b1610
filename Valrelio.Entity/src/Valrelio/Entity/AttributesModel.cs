/*
 * A plain attribute name and value pair.
 */
namespace Valrelio.Entity
{
    public class AttributesModel
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string AttributeValue { get; set; }
    }
}
