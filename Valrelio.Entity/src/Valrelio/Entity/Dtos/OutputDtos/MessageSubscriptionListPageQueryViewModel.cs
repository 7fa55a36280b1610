/*
 * Carries the filter for a paged message subscription query, built on BaseQuery, with an email
 * field.
 */
using AutoMapper.Configuration.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class MessageSubscriptionListPageQueryViewModel : BaseQuery
    {
        public string Email { get; set; }
    }
}
