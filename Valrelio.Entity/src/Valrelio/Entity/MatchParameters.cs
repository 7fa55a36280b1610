/*
 * Match request with a single MFGID and attributes as a string dictionary, so each key takes one
 * value.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class MatchParameters
{
    public string KeyWord { get; set; }
    public int? CategoryID { get; set; }
    public int? MFGID { get; set; }
    public bool? IsStockNum { get; set; }

    public Dictionary<string, string>? Attributes { get; set; }



}
