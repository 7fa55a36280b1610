/*
 * Maps the CategoryFAQ table through Chloe. Each row is one question and answer, linked to a
 * category by CategoryID and ordered by SortNo.
 */
using System.Diagnostics.CodeAnalysis;
using Table = Chloe.Annotations.TableAttribute;
using Column = Chloe.Annotations.ColumnAttribute;

namespace Valrelio.Entity.Models
{
    [Table(nameof(CategoryFAQ))]
    public class CategoryFAQ
    {
        ///<summary>ID</summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>分类ID</summary>
        public int CategoryID { get; set; }
        /// <summary>问题排序</summary>
        public int SortNo { get; set; }
        /// <summary>问题</summary>
        public string Question { get; set; } = null!;
        /// <summary>答案</summary>
        public string Answer { get; set; } = null!;
        /// <summary>
        /// Audit strings start empty, and the dates take the local time when the object is built.
        /// </summary>
        public string CreateBy { get; set; } = "";
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public string UpdateBy { get; set; } = "";
        public DateTime UpdateAt { get; set; } = DateTime.Now;
    }
}
