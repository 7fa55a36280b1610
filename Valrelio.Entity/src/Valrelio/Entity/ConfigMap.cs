/*
 * Holds one language's ConfigValue for a Config entry, linked by ConfigID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("ConfigMap")]
    public class ConfigMap
    {
        [Column(IsPrimaryKey = true)]
        public Guid? MapID { get; set; }
        public Guid? ConfigID { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// LanguageCN is NotMapped, so it is only filled in memory and is never stored.
        /// </summary>
        [NotMapped]
        public string LanguageCN { get; set; }
        public string ConfigValue { get; set; }
    }
}
