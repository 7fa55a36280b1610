/*
 * Company payment-card record tying CID, name, Status and UserID to a card number, expiry, CVC and
 * cardholder name.
 */
namespace BELRIVEL.Entity;

public class CompanyCardModel
{
    public Guid? CID { get; set; }
    public string CompanyName { get; set; }
    public int? Status { get; set; }
    public int? UserID { get; set; }
    public string CardNumber { get; set; }
    /// <summary>
    /// Expiry month and year are strings, so this type checks no numeric range.
    /// </summary>
    public string ExpMonth { get; set; }
    public string ExpYear { get; set; }
    public string CVC { get; set; }
    public string NameOnCard { get; set; }
}
