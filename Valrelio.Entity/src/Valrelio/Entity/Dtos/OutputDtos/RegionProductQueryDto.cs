/*
 * Carries the filter for a paged regional product query, built on PageParam: optional product id,
 * part number and manufacturer.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using TALVARIO.DB;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class RegionProductQueryDto:PageParam
    {
        /// <summary>
        /// Nullable, so a query can leave the product id unset.
        /// </summary>
        public int?  ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
    }
}
