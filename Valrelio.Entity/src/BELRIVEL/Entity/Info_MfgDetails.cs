/*
 * Manufacturer profile shapes. Info_MfgDetails holds identity, CAGE and DUNS codes, contact data,
 * links, business history, categories and redirect data. RedirectMfgModel carries an MFGID, a
 * MfgName and an EnName. Info_MfgParentCategory lists one manufacturer's parent category names.
 */
namespace Valrelio.Entity;

public class Info_MfgDetails
{
    public int? MFGID { get; set; }
    public string MfgIconPath { get; set; }
    public string CAGECode { get; set; }
    public string DUNSNumber { get; set; }
    public string Fax { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
    public string MfgAlias { get; set; }
    public string Description { get; set; }
    public string MfgName { get; set; }
    public string MfgUrl { get; set; }
    /// <summary>
    /// Distributors is one string, not a list, so any splitting is left to the consumers.
    /// </summary>
    public string Distributors { get; set; }
    public string Twitter { get; set; }
    public string Facebook { get; set; }
    public string Youtube { get; set; }
    public string PrefixImg { get; set; }
    public List<Info_BusinessHistory> BusinessHistorys { get; set; }
    public List<MfgCategorys> ProductCategories { get; set; }
    /// <summary>
    /// RedirectMfgModel stays null unless it is set, so absent redirect data serializes as null.
    /// </summary>
    public RedirectMfgModel RedirectMfgModel { get; set; }
}
