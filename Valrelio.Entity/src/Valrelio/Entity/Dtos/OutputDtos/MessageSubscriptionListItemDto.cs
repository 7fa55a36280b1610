/*
 * Holds one message subscription entry: its id, email and an optional creation time.
 */
using AutoMapper.Configuration.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class MessageSubscriptionListItemDto
    {
        public Guid SubID { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, so an entry may have no creation time.
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
