/*
 * MFG detail request naming the MFG by StandMfg and EnName strings.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;
public class MfgDetailsParameter
{
    public string StandMfg { get; set; }
    public string EnName { get; set; }
}
