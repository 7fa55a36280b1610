/*
 * Billing record for a company: a nullable Guid key, name, phone, postal address, four email slots
 * and a nullable status.
 */
using System;

namespace Valrelio.Entity
{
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
        /// Four fixed slots rather than a list, so a fifth address has no place.
        /// </summary>
        public string FirstEmail { get; set; }
        public string SecondEmail { get; set; }
        public string ThirdEmail { get; set; }
        public string FourthEmail { get; set; }
        public int? Status { get; set; }
    }
}
