/*
 * Pairs one linked attribute value with a long count of related results.
 */
namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class AttributeValueListItemDto
    {
        /// <summary>
        /// 联动属性值
        /// </summary>
        public string AttributeValue { get; set; }
        /// <summary>
        /// 相关数量
        /// </summary>
        public long Count { get; set; }
    }
}
