/*
 * One business-history event for a manufacturer: date, type, buyer and seller names and IDs,
 * comments and an offline link.
 */
namespace BELRIVEL.Entity;

public class Info_BusinessHistory
{
    /// <summary>
    /// Every field is a lowercase-named string, date included, so this type does no date parsing.
    /// </summary>
    public string date { get; set; }
    public string type { get; set; }
    public string buyerName { get; set; }
    public string buyerId { get; set; }
    public string sellerName { get; set; }
    public string sellerId { get; set; }
    public string comments { get; set; }
    public string offlineLink { get; set; }
    public string se_buyerId { get; set; }
    public string se_sellerId { get; set; }
}
