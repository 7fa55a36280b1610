/*
 * Company billing details: CID, name, phone, address split into parts, four email slots and a
 * nullable Status.
 */
namespace BELRIVEL.Entity;

public class CompanyBillModel
{
    public Guid? CID { get; set; }
    public string CompanyName { get; set; }
    public string Phone { get; set; }
    public string Street { get; set; }
    public string City { get; set; }
    public string Province { get; set; }
    public string Zip { get; set; }
    public string Country { get; set; }
    /// <summary>
    /// The emails are four fixed slots, not a list, and any slot left unset stays null.
    /// </summary>
    public string FirstEmail { get; set; }
    public string SecondEmail { get; set; }
    public string ThirdEmail { get; set; }
    public string FourthEmail { get; set; }
    public int? Status { get; set; }
}
