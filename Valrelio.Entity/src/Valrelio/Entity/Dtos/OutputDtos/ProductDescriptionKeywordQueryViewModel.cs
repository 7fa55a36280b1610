using AutoMapper.Configuration.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// Carries the filter for a product description keyword query, built on BaseQuery. It holds the
    /// same three fields that the add model carries.
    /// </summary>
    public class ProductDescriptionKeywordQueryViewModel :BaseQuery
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
        public int? Weight { get; set; }


    }
}
