/*
 * Query for the values of one named attribute, narrowed by keyword, category, manufacturer IDs and
 * other attribute filters.
 */

namespace Valrelio.Entity.Dtos.InputDtos
{
    /// <summary>
    /// MfgIds and Attributes default to null, so readers must handle a missing list.
    /// </summary>
    public class AttributeValueQueryRequest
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
        /// 属性名
        /// </summary>
        public string AttributeName { get; set; }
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
