/*
 * Maps the OnlineOrder table: a month string, a timestamp, and order flags and reasons, all stored
 * as strings.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "OnlineOrder")]
    public class OnlineOrder
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }
        public string MonthDate { get; set; }
        public DateTime TimeDate { get; set; }
        /// <summary>
        /// These string columns default to empty strings, so an insert writes "" rather than null
        /// when they are left unset.
        /// </summary>
        public string OrderType { get; set; } = "";
        public string IsFirst { get; set; } = "";
        public string IsNullify { get; set; } = "";
        public string Channel { get; set; } = "";
        public string CustomerLevel { get; set; } = "";
        public string IsCancel { get; set; } = "";
        public string CancelReason { get; set; } = "";
        public string IsRefund { get; set; } = "";
        public string RefundReason { get; set; } = "";
        public string RefundRemark { get; set; } = "";
    }
}
