/*
 * A single attribute name and value pair shown for a product.
 */
namespace Valrelio.Entity
{
    public class ProductAttributeOutputDto
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 属性值
        /// </summary>
        public string AttributeValue { get; set; }
    }
}
