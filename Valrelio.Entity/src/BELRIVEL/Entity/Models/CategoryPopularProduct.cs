/*
 * Maps CategoryPopularProduct rows, each pairing a CategoryID with product text fields and audit
 * fields.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity.Models;
[Table("CategoryPopularProduct")]
public class CategoryPopularProduct
{
    [ColumnAttribute(IsPrimaryKey = true)]
    public int ID { get; set; }

    public int CategoryID { get; set; }

    /// <summary>
    /// ProductID is nullable, so a row can hold MFG, PartNo and Description text without any
    /// product ID.
    /// </summary>
    public int? ProductID { get; set ;}

    public string MFG { get; set; } 

    public string PartNo { get; set; } 

    public string Description { get; set; } 

    public string DistributorUrl { get; set; } 

    /// <summary>
    /// Audit strings start empty, and both times start at local DateTime.Now when the object is
    /// built.
    /// </summary>
    public string CreateBy { get; set; } = "";

    public DateTime CreateAt { get; set; } = DateTime.Now;

    public string UpdateBy { get; set; } = "";

    public DateTime UpdateAt { get; set; } = DateTime.Now;
}
