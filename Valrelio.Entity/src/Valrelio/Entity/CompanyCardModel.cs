/*
 * Company card details keyed by a nullable Guid and UserID; the card number, expiry month, expiry
 * year and CVC are all strings.
 */
using System;

namespace Valrelio.Entity
{
    public class CompanyCardModel
    {
        public Guid? CID { get; set; }
        public string CompanyName { get; set; }
        public int? Status { get; set; }
        public int? UserID { get; set; }
        public string CardNumber { get; set; }
        public string ExpMonth { get; set; }
        public string ExpYear { get; set; }
        public string CVC { get; set; }
        public string NameOnCard { get; set; }

    }
}
