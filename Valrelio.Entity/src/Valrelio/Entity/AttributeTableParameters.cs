/*
 * Paged attribute table query with filters for keyword, category, parent category, manufacturer
 * IDs, precise match and attributes. Limit and Page are plain ints with no range check, so omitted
 * values arrive as 0. Attributes starts as an empty list and can be looped without a null check,
 * while MFGID may be null.
 */
namespace Valrelio.Entity
{
    public class AttributeTableParameters
    {
        /// <summary>
        /// 每页数量
        /// </summary>
        public int Limit { get; set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int Page { get; set; }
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
        public List<AttributeRequestModel> Attributes { get; set; } = new List<AttributeRequestModel>();
    }
}
