/*
 * Records one generated sitemap file: its number, file name, how many URLs it holds and whether it
 * is an ordinary or a video sitemap.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("SiteMap")]
public class SiteMap
{
    [Column(IsPrimaryKey = true)]
    public Guid? SiteMapID { get; set; }
    public int? FileNo { get; set; }
    public string FileName { get; set; }
    public int UrlCount { get; set; }
    public DateTime CreateTime { get; set; }
    /// <summary>
    /// 1 普通 2 视频
    /// </summary>
    public int SiteMapType { get; set; }
}
