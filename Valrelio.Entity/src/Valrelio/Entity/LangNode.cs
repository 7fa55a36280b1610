/*
 * Maps the LangNode table, a Guid-keyed node with a serial number, name, title, system flag,
 * description and creation time. Its tags live in the LangTag table, and TagList can hold them in
 * memory.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 语言节点表
    /// </summary>
    [Table("LangNode")]
    public class LangNode
    {
        [Column(IsPrimaryKey = true)]
        public Guid NodeID { get; set; }
        public int? SerialNo { get; set; }
        public string NodeName { get; set; }
        public string NodeTitle { get; set; }
        public bool? IsSystem { get; set; }
        public string NodeDesc { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// Not stored; the LangTag rows whose NodeID equals this NodeID have to be loaded into it
        /// separately.
        /// </summary>
        [NotMapped]
        public List<LangTag> TagList { get; set; }
    }
}
