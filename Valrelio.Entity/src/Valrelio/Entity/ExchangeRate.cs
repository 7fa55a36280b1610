/*
 * Current exchange rate per currency, keeping Rate and LastRate side by side under a Guid key.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "ExchangeRate")]
    public class ExchangeRate
    {
        [Column(IsPrimaryKey = true)]
        public Guid ERID { get; set; }
        public string Currency { get; set; }
        public decimal Rate { get; set; }
        public decimal LastRate { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? ExcuteTime { get; set; }
        public string Desc { get; set; }
    }
}
