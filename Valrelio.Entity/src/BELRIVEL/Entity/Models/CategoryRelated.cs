/*
 * Maps CategoryRelated rows with a CategoryID and one Related string; the strings start empty and
 * the times start at construction.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity.Models;
[Table("CategoryRelated")]
public class CategoryRelated
{
    [ColumnAttribute(IsPrimaryKey = true)]
    public int ID { get; set; }

    public int CategoryID { get; set; }

    public string Related { get; set; } = "";

    public string CreateBy { get; set; } = "";

    public DateTime CreateAt { get; set; } = DateTime.Now;

    public string UpdateBy { get; set; } = "";

    public DateTime UpdateAt { get; set; } = DateTime.Now;
}
