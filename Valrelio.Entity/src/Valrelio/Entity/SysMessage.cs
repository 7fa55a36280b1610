/*
 * A system message row with a title and content; the ID, both times and the IsEnabled flag are
 * nullable, so an unset flag reads as null.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("SysMessage")]
public class SysMessage
{
    [Column(IsPrimaryKey = true)]
    public Guid? ID { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
    public DateTime? CreateTime { get; set; }
    /// <summary>
    /// 发布时间
    /// </summary>
    public DateTime? PublishTime { get; set; }
    public  bool? IsEnabled { get; set; }
}
