/*
 * Carries the input for adding a product description keyword: the keyword, a related URL and an
 * integer weight.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// Keyword and RelatedUrl have no initializers, so they start null. Weight starts at 0.
    /// </summary>
    public class AddProductDescriptionKeywordViewModel
    {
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
    }
}
