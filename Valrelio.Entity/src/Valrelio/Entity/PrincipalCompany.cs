/*
 * Company key, name and status with a contact's first and last name, phone and a nullable UserID.
 */
using System;

namespace Valrelio.Entity
{
    public class PrincipalCompany
    {
        public Guid? CID { get; set; }
        public string CompanyName { get; set; }
        public int? Status { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public int? UserID { get; set; }
    }
}
