/*
 * Pairs one linked attribute name with a long count, the name-level counterpart of
 * AttributeValueListItemDto.
 */
namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class FilterAttributeNameListItemDto
    {
        /// <summary>
        /// 联动属性名称
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 相关数量
        /// </summary>
        public long Count { get; set; }
    }
}
