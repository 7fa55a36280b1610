/*
 * Maps the CategoryRelated table through Chloe. Each row ties a related string to a category, with
 * audit fields.
 */
using System.Diagnostics.CodeAnalysis;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(CategoryRelated))]
    public class CategoryRelated
    {
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// Defaults to an empty string, like the CreateBy and UpdateBy audit strings.
        /// </summary>
        public string Related { get; set; } = "";
        public string CreateBy { get; set; } = "";
        /// <summary>
        /// Both dates take the local time when the object is built.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public string UpdateBy { get; set; } = "";
        public DateTime UpdateAt { get; set; } = DateTime.Now;
    }
}
