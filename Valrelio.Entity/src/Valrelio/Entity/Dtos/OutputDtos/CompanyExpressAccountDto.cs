/*
 * Holds one company's express account record: the express company name, the account, the owning
 * company id and its timestamps.
 */
using AutoMapper.Configuration.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class CompanyExpressAccountDto
    {
        /// <summary>
        /// Id is nullable, so the DTO can carry no id at all.
        /// </summary>
        public Guid? Id { get; set; }
        public Guid CompanyId { get; set; }
        public string ExpressCompany { get; set; }
        public string ExpressAccount { get; set; }
        /// <summary>
        /// CreateTime has no default and is DateTime.MinValue until set. UpdateTime is nullable.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
    }
}
