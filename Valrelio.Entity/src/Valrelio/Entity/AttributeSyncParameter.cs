/*
 * Attribute lookup request with the same filters as AttributeTableParameters but no paging:
 * keyword, category, parent category, manufacturer ID list, a precise-match flag and attribute
 * filters, plus AttrName naming the attribute to look up. Attributes has no initializer here, so
 * it stays null when not supplied.
 */
namespace Valrelio.Entity
{
    public class AttributeSyncParameter
    {
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string KeyWord { get; set; }
        /// <summary>
        /// 分类ID
        /// </summary>
        public int? CategoryID { get; set; }
        /// <summary>
        /// 父级分类Id
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// 制造商ID
        /// </summary>
        public List<int> MFGID { get; set; }
        /// <summary>
        /// 是否精准匹配
        /// </summary>
        public bool? IsPrecise { get; set; }
        /// <summary>
        /// 属性
        /// </summary>
        public List<AttributeRequestModel> Attributes { get; set; }
        /// <summary>
        /// 查找的属性名称
        /// </summary>
        public string AttrName { get; set; }
    }
}
