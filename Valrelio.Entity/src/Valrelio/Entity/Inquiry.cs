/*
 * The class Inquiry maps to the InquiryReport table. It stores a month string, a timestamp, and a
 * set of flag and category values held as strings, followed by a numeric state, the procurement
 * manager's ID and name, and creation and update times.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "InquiryReport")]
    public class Inquiry
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }
        public string MonthDate { get; set; }
        public DateTime TimeDate { get; set; }
        public string IsFirst { get; set; }
        public string Source { get; set; }
        public string IsNullify { get; set; }
        public string NullifyReason { get; set; }
        public string Channel { get; set; }
        public string CustomerLevel { get; set; }
        public string CheckState { get; set; }
        public string SaleState { get; set; }

        /// <summary>
        /// State and ProcureManagerId are not nullable, so an object left unset holds 0 and
        /// Guid.Empty.
        /// </summary>
        public int State { get; set; }
        public Guid ProcureManagerId { get; set; }
        public string ProcureManagerName { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Only UpdateTime is nullable; CreateTime defaults to DateTime.MinValue if it is never
        /// set.
        /// </summary>
        public DateTime? UpdateTime { get; set; }
    }
}
