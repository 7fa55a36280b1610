/*
 * Carries the filter for a data sync log query, built on BaseQuery.
 */
using AutoMapper.Configuration.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class DataSyncLogQueryParam : BaseQuery
    {

  
        /// <summary>
        /// Both filters are nullable and start unset.
        /// </summary>
        public int? State { get; set; }
        public DataSyncEnum?  DataType { get; set; }
    }
}
