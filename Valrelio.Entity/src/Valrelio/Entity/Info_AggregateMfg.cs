/*
 * One MFG name with a count; both are nullable, so either may be absent.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class Info_AggregateMfg
{
    public string? MFG { get; set; }


    public int? Number { get; set; }
}
