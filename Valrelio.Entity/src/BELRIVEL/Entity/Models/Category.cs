/*
 * Maps rows of the Category table; ID is the primary key but, unlike BingSubmission.ID, has no
 * AutoIncrement attribute.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity.Models;

[Table("Category")]
public class Category
{
    [ColumnAttribute(IsPrimaryKey = true)]
    public int ID { get; set; }

    /// <summary>
    /// Most string columns start as empty strings; ArticleIDs, OverView and VideoUrl have no
    /// initializer and start null.
    /// </summary>
    public string CategoryName { get; set; } = "";

    public string ArticleIDs { get; set; }

    public string Define { get; set; } = "";

    public string RelatedImgUrl { get; set; } = "";

    public string Tag { get; set; } = "";
    public string CreateBy { get; set; } = "";

    /// <summary>
    /// Both timestamps default to the local DateTime.Now at the moment the object is constructed.
    /// </summary>
    public DateTime CreateAt { get; set; } = DateTime.Now;

    public string UpdateBy { get; set; } = "";

    public DateTime UpdateAt { get; set; } = DateTime.Now;

    public string OverView { get; set; }

    public string VideoUrl { get; set; }
}
