/*
 * Carries the parameters for RFQ statistics, built on BaseQuery, and adds the period type.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class RfqStatisticQueryParam : BaseQuery
    {
        /// <summary> 统计类型 </summary>
        public StatisticPeriodTypeEnum StatisticPeriodType { get; set; } = StatisticPeriodTypeEnum.Weekly;
    }
}
