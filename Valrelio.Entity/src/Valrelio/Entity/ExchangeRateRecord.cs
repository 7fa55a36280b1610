/*
 * Exchange-rate rows mirroring ExchangeRate but without LastRate; RecordID carries no primary key
 * attribute.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "ExchangeRateRecord")]
    public class ExchangeRateRecord
    {
        public Guid? RecordID { get; set; }
        public string Currency { get; set; }
        public decimal Rate { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? ExcuteTime { get; set; }
        public string Desc { get; set; }
    }
}
