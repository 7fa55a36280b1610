/*
 * Carries a request to audit a payment, made of the payment id and the receipt status to set, and
 * both are required.
 */
using AutoMapper.Configuration.Annotations;
using Valrelio.Entity.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// Both properties are nullable so that [Required] can catch a missing value. A non-nullable
    /// Guid or enum would bind to its default and pass the check.
    /// </summary>
    public class AuditPaymentsViewModel
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Required(ErrorMessage ="单据Id不能为空！")]
        public Guid? PaymentId { get; set; }
        /// <summary>
        /// 单据状态
        /// </summary>
        [Required(ErrorMessage ="单据状态不能为空！")]
        public PaymentReceiptStatusEnum? PaymentReceiptStatus { get; set; }
    }
}
