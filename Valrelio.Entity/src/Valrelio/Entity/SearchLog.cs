/*
 * Records one search or product lookup on the site with the visitor's IP address, user agent,
 * country and account, stored in the Log_Search table.
 */
using Chloe.Annotations;
namespace Valrelio.Entity;

[Table("Log_Search")]
public class SearchLog
{
    [Column(IsPrimaryKey = true)]
    public int LogId { get; set; }
    /// <summary>
    /// Every column after the key is nullable, so a row may carry only the fields known when it was
    /// logged.
    /// </summary>
    public Guid? GCompanyID { get; set; }
    public int? SourceType { get; set; }
    public string? Keyword { get; set; }
    public Guid? ProductGuid { get; set; }
    public string? Brand { get; set; }
    public string? ProductType { get; set; }
    public string? Url { get; set; }
    public string? IPAddress { get; set; }
    public string? UserAgent { get; set; }
    public string? Country { get; set; }
    public string? CreateAccount { get; set; }
    public DateTime? CreateTime { get; set; }
}
