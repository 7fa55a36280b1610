/*
 * Company contact record: CID, name and Status, plus a person's first and last name, phone and
 * address parts.
 */
namespace BELRIVEL.Entity;

public class CompanyContactModel
{
    public Guid? CID { get; set; }
    public string CompanyName { get; set; }
    public int? Status { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    /// <summary>
    /// Uses the same address fields as CompanyBillModel but has no email slots.
    /// </summary>
    public string Phone { get; set; }
    public string Street { get; set; }
    public string City { get; set; }
    public string Province { get; set; }
    public string Zip { get; set; }
    public string Country { get; set; }
}
