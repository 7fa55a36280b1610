/*
 * One business history entry between a buyer and a seller, with every field a string; date stays a
 * string, so binding does no date parsing.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class Info_BusinessHistory
{
    public string date { get; set; }
    public string type { get; set; }
    public string buyerName { get; set; }
    public string buyerId { get; set; }
    public string sellerName { get; set; }
    public string sellerId { get; set; }
    public string comments { get; set; }
    public string? offlineLink { get; set; }

    public string? se_buyerId { get; set; }

    public string? se_sellerId { get; set; }

}
