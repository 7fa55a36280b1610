/*
 * Maps rows of the BingSubmission table, where ID is an auto-incremented primary key.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity.Models;

[Table("BingSubmission")]
public class BingSubmission
{
    [ColumnAttribute(IsPrimaryKey = true)]
    [AutoIncrement]
    public int ID { get; set; }

    public string Url { get; set; }

    public int State { get; set; }

    public DateTime CreateTime { get; set; }

    /// <summary>
    /// Only UpdateTime is nullable, so a row can be stored before it has an update time.
    /// </summary>
    public DateTime? UpdateTime { get; set; }
}
