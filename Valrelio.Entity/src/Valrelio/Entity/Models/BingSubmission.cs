/*
 * Maps a table of submitted URLs through Chloe, with the table named after the class. Each row
 * holds a URL, a numeric state and its timestamps.
 */
using System;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(BingSubmission))]
    public class BingSubmission
    {
        /// <summary>
        /// Marked as an auto-increment primary key, so the value comes from the database on insert.
        /// </summary>
        [Column(IsPrimaryKey = true), Chloe.Annotations.AutoIncrement]
        public int ID { get; set; }
        public string Url { get; set; }
        public int State { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Nullable, so a row that has never been updated has no update time.
        /// </summary>
        public DateTime? UpdateTime { get; set; }
    }
}
