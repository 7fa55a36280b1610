/*
 * One TDK configuration entry with a code, a name, a nullable type and a creation time; TDKMap
 * rows refer to it through TDKID.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("TDKConfig")]
public class TDKConfig
{
    [Column(IsPrimaryKey = true)]
    public Guid? TDKID { get; set; }
    public string TDKCode { get; set; }
    public string TDKName { get; set; }
    public int? TDKType { get; set; }
    public DateTime? CreateTime { get; set; }
}
