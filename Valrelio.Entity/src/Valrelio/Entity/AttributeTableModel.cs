/*
 * One page of attribute table results: the rows, the column names, total pages and records, and an
 * image URL prefix. TotalPage and TotalResult are set by the producer, not derived from the rows
 * here.
 */
namespace Valrelio.Entity
{
    public class AttributeTableModel
    {
        /// <summary>
        /// 数据编号
        /// </summary>
        public List<AttributeTableDto> AttributeTables { get; set; }

        /// <summary>
        /// 属性名称
        /// </summary>
        public List<string> AttributeNames { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public long? TotalPage { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public long? TotalResult { get; set; }

        /// <summary>
        /// 配图前缀
        /// </summary>
        public string PrefixImg { get; set; }
    }
}
