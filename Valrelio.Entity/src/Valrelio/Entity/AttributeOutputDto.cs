/*
 * Data shapes for filter output: an attribute has a name, value, sort order, goods count and a
 * list of values. A filter subtype adds a multiple-choice flag, and a separate class describes the
 * manufacturer filter.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class AttributeOutputDto
    {
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
        public int? Sort { get; set; }
        public int? GoodsCount { get; set; }
        public List<AttributeValueOutputDto> List { get; set; }
    }
    public class AttributeValueOutputDto
    {
        public string V { get; set; }
    }

    public class FilterAttributeOutputDto : AttributeOutputDto
    {
        public bool? IsMultiple { get; set; }
    }
    public class FilterMfgOutputDto
    {
        public string Value { get; set; }
        /// <summary>
        /// This is a plain public field, not a property, and it holds "Manufacturer" on every new
        /// instance.
        /// </summary>
        public string Name = "Manufacturer";
        public bool? IsMultiple { get; set; } = false;
    }
}
