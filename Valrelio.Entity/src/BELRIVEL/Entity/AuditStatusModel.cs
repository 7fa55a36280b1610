/*
 * Company CID, name and nullable integer Status, without contact fields.
 */
namespace BELRIVEL.Entity;

public class AuditStatusModel
{
    public Guid? CID { get; set; }
    public string CompanyName { get; set; }
    public int? Status { get; set; }
}
