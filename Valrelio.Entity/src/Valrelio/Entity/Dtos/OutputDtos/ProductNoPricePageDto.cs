/*
 * Carries the filter for a paged query of products without a price, built on PageParam: part
 * number, manufacturer, currency and a set of states.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using TALVARIO.DB;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class ProductNoPricePageDto:PageParam
    {
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// 报价状态：
        /// <para>
        /// 1未处理 2已处理
        /// </para>
        /// </summary>
        public List<int> State { get; set; } = new List<int>();
    }
}
