/*
 * Manufacturer list entry with icon, PrefixImg, 64-bit count and EnName; OldMFGID is a plain int,
 * so when absent it becomes zero.
 */
namespace BELRIVEL.Entity;

public class Info_Mfgs
{
    public int? MfgID { get; set; }
    public string MfgName { get; set; }
    public string MfgIconPath { get; set; }
    public string PrefixImg { get; set; }
    public Int64? Number { get; set; }
    public string EnName { get; set; }
    public int OldMFGID { get; set; }
}
