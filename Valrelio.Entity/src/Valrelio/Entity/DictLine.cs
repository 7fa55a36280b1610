/*
 * One line of a dictionary: a value with display text and an English text, ordered by SerialNo and
 * tied to its Dict through DictID and DictCode.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("DictLine")]
    public class DictLine
    {
        /// <summary>
        /// DictLineID is a non-nullable Guid, so a line created without a key has Guid.Empty.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid DictLineID { get; set; }

        /// <summary>
        /// Dict表主键
        /// </summary>
        public Guid? DictID { get; set; }

        public string DictCode { get; set; }

        /// <summary>
        /// SerialNo is nullable, so ordering by it must handle lines with no number.
        /// </summary>
        public int? SerialNo { get; set; }

        public string DictValue { get; set; }

        public string DictText { get; set; }

        public string DictTextEn { get; set; }

        /// <summary>
        /// 字典表名（DictTableNameEnum）
        /// </summary>
        public string DictTableName { get; set; }
    }
}
