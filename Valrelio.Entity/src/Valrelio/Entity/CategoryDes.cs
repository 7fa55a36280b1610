/*
 * CategoryDes holds a description text per category, keyed by CategoryID.
 */
using TALVARIO.DB;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table("CategoryDes")]
    public class CategoryDes
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public int? CategoryID { get; set; }
        public string Description { get; set; }
    }
}
