/*
 * One attribute value with its nullable occurrence count.
 */
namespace Valrelio.Entity
{
    public class AttributesValuesModel
    {
        /// <summary>
        /// 属性值个数
        /// </summary>
        public long? Number { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string Value { get; set; }
    }
}
