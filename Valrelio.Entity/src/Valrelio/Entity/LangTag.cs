/*
 * Maps the LangTag table, where each row holds one key and value for one language and points to
 * its node through NodeID.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("LangTag")]
    public class LangTag
    {
        [Column(IsPrimaryKey = true)]
        public Guid TagID { get; set; }
        public Guid? NodeID { get; set; }
        public int? SerialNo { get; set; }
        public string Language { get; set; }
        public string TagKey { get; set; }
        public string TagValue { get; set; }
        /// <summary>
        /// Not stored; it holds the node's name alongside the tag without needing a column.
        /// </summary>
        [NotMapped]
        public string NodeName { get; set; }
    }
}
