/*
 * Company summary with CID, name, nullable Status and a contact's first name, last name and
 * ContactPhone.
 */
namespace BELRIVEL.Entity;

public class CompanyInfoModel
{
    public Guid? CID { get; set; }
    public string CompanyName { get; set; }
    public int? Status { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string ContactPhone { get; set; }
}
