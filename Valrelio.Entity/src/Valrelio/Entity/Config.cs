/*
 * Chloe mapping of a configuration entry keyed by ConfigID. Its per-language values are kept in
 * ConfigMap rows that point back through ConfigID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("Config")]
    public class Config
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ConfigID { get; set; }
        public int SerialNo { get; set; }
        public string ConfigCode { get; set; }
        public string ConfigName { get; set; }
        public string Desc { get; set; }
        public int? DataType { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
