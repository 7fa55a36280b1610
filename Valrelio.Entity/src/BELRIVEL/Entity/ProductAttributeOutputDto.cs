/*
 * One attribute name and value pair, both plain strings, for a product's attribute list.
 */
namespace BELRIVEL.Entity
{
    public class ProductAttributeOutputDto
    {
        /// <summary>
        /// 属性名.
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 属性值.
        /// </summary>
        public string AttributeValue { get; set; }
    }
}
