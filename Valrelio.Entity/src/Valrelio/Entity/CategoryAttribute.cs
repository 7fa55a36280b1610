/*
 * Maps CategoryAttribute rows that pair a category and its parent, each by ID and name, with one
 * attribute name per row.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table("CategoryAttribute")]
    public class CategoryAttribute
    {
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string ParentName { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string AttributeName { get; set; }
    }
}
