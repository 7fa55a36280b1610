/*
 * Combined detail response of five nested parts, each null until set; its PrefixImg is independent
 * of the PrefixImg inside DatailsDto.
 */
namespace Valrelio.Entity
{
    public class DatailsModelNew
    {
        public DatailsModel DatailsDto { get; set; }
        public RelatedProductModel RelatedProductDto { get; set; }
        public OtherInclude OtherIncludeDto { get; set; }
        public Replacements ReplacementDto { get; set; }
        public string PrefixImg { get; set; }
        /// <summary>
        /// 如果检索到mfg会获取对应url
        /// </summary>
        public RedirectProductModel RedirectProductModel { get; set; }
        
    }
}
