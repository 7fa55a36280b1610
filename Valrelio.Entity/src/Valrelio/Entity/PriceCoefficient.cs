/*
 * Maps the PriceCoefficient table: a channel with its profit margin, which is stored as a string,
 * not a number.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "PriceCoefficient")]
    public class PriceCoefficient
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public string Channel { get; set; }
        public string ProfitMargin { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
