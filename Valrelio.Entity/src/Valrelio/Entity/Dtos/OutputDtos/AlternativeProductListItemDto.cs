/*
 * Groups one compared product's part number, ID and URL with the list of items it is compared
 * against.
 */

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// CompareProductList starts as null, so an instance may carry null rather than an empty list.
    /// </summary>
    public class AlternativeProductListItemDto
    {
        /// <summary>
        /// 被对比的产品型号
        /// </summary>
        public string ComparedProductPartNo { get; set; }
        /// <summary>
        /// 被对比的产品ID
        /// </summary>
        public int ComparedProductId { get; set; }
        /// <summary>
        /// 被对比的产品url
        /// </summary>
        public string ComparedProductUrl { get; set; }
        /// <summary>
        /// 对比列表
        /// </summary>
        public List<CompareProductItem> CompareProductList { get; set; }
    }
}
