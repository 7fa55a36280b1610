/*
 * Reports a payment outcome for an order: transaction identifiers and type, currency, amount,
 * status and date. It also carries a list of errors, each with a short text, a long text and a
 * code.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class PaymentResult
    {
        public int ActionTag { get; set; }
        public Guid? OrderID { get; set; }
        public string CorrelationID { get; set; }
        public string TransactionID { get; set; }
        public string TransactionType { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Amount and date are strings, so any arithmetic or comparison on them needs parsing
        /// first.
        /// </summary>
        public string PaymentAmount { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentType { get; set; }
        public string PaymentDate { get; set; }
        public List<ErrorMsg> Errors { get; set; }
    }

    public class ErrorMsg
    {
        public string ShortMessage { get; set; }
        public string LongMessage { get; set; }
        public string ErrorCode { get; set; }
    }
}
