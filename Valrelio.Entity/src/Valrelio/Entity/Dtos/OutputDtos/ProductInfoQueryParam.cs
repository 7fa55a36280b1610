/*
 * Carries the parameters for a product info lookup: an optional product id, a part number and a
 * manufacturer, plus three flags.
 */
using AutoMapper.Configuration.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class ProductInfoQueryParam
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        /// <summary>
        /// All three flags default to true, so a caller has to set a flag to false to turn off that
        /// part.
        /// </summary>
        public bool IsNeedPrice { get; set; } = true;
        public bool IsNeedMfg { get; set; } = true;
        public bool IsNeedUrl { get; set; } = true;
    }
}
