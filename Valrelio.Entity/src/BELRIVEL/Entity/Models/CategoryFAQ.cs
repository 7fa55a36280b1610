/*
 * Maps CategoryFAQ rows, each keyed by ID and holding a CategoryID, an integer SortNo, a question
 * and an answer, plus audit fields.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity.Models;
[Table("CategoryFAQ")]
public class CategoryFAQ
{
    [ColumnAttribute(IsPrimaryKey = true)]
    public int ID { get; set; }

    public int CategoryID { get; set; }

    public int SortNo { get; set; }

    /// <summary>
    /// Question and Answer have no default and stay null until they are set.
    /// </summary>
    public string Question { get; set; } 

    public string Answer { get; set; } 

    public string CreateBy { get; set; } = "";

    public DateTime CreateAt { get; set; } = DateTime.Now;

    public string UpdateBy { get; set; } = "";

    public DateTime UpdateAt { get; set; } = DateTime.Now;
}
