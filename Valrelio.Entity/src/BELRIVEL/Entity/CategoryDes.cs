/*
 * Maps custom sidebar text per category to the CategoryDes table.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 自定义侧边栏内容
    /// </summary>
    [Table("CategoryDes")]
    public class CategoryDes
    {
        /// <summary>
        /// Category id used as the primary key, so each category has one text.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? CategoryID { get; set; }
        public string Description { get; set; }
    }
}
