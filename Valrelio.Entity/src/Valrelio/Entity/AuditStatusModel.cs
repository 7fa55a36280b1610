/*
 * Certification status with a nullable ID, a company name and a status code.
 */
namespace Valrelio.Entity
{
    public class AuditStatusModel
    {
        //认证 Id
        public Guid? CID { get; set; }

        //认证名称
        public string CompanyName { get; set; }

        public int? Status { get; set; }
    }
}
