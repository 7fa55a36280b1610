/*
 * Contact person for a company: first and last name, phone and a postal address, keyed by a
 * nullable Guid with a nullable status.
 */
using System;

namespace Valrelio.Entity
{
    public class CompanyContactModel
    {
        public Guid? CID { get; set; }
        public string CompanyName { get; set; }
        public int? Status { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

}
