/*
 * Holds page metadata (Title, H1, Keywords, MetaDesc and Description) for one mapping. It is tied
 * to a TDKConfig entry by TDKID and described by parent and category names, a custom name, Params,
 * URL and MFG.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("TDKMap")]
public class TDKMap
{
    [Column(IsPrimaryKey = true)]
    public Guid? MapID { get; set; }
    public Guid? TDKID { get; set; }
    public string ParentName { get; set; }
    public string CategoryName { get; set; }
    public string CustomName { get; set; }
    public string Params { get; set; }
    public string Title { get; set; }
    public string H1 { get; set; }
    public string Keywords { get; set; }
    public string MetaDesc { get; set; }
    public string Description { get; set; }
    public DateTime? CreateTime { get; set; }
    public string URL { get; set; }
    public string MFG { get; set; }
}
