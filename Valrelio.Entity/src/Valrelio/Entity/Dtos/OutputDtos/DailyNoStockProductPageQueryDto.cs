/*
 * Carries the filter for a paged query of daily out-of-stock products, built on BaseQuery: brand,
 * part number, product id and state.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.ScheduledTaskSystem.Model.Enum;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class DailyNoStockProductPageQueryDto:BaseQuery
    {
        //品牌
        public string Manufacturer { get; set; }
        //型号
        public string PartNo { get; set; }
        //产品Id
        public int? ProductId { get; set; }
        /// <summary>
        /// Unlike the list item, ProductId and State are nullable here, so a query can leave them
        /// unset.
        /// </summary>
        public DailyNoStockProductState? State { get; set; }
    }
}
