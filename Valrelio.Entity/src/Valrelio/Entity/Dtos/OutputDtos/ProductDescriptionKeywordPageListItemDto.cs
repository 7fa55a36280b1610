using Valrelio.Entity.Enums;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// Holds one row of the product description keyword list: id, keyword, related URL, weight and
    /// creation time.
    /// </summary>
    public class ProductDescriptionKeywordPageListItemDto
    {
        /// <summary>
        /// The keyword is keyed by a Guid here.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 关联URL
        /// </summary>
        public string RelatedUrl { get; set; }
        /// <summary>
        /// 权重
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// Not nullable and no default is set, so it is DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
