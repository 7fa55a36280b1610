/*
 * Query for the attribute names available under a keyword, a category, manufacturer IDs and
 * already-chosen attribute filters.
 */

namespace Valrelio.Entity.Dtos.InputDtos
{
    /// <summary>
    /// CategoryId is a plain int, so an unset category arrives as 0.
    /// </summary>
    public class AttributeNameQueryRequest
    {
        /// <summary>
        /// 搜索关键词
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId { get; set; }
        /// <summary>
        /// 制造商/原厂列表
        /// </summary>
        public List<int> MfgIds { get; set; }
        /// <summary>
        /// 属性筛选项
        /// </summary>
        public List<AttributeRequestModel> Attributes { get; set; }
    }
}
