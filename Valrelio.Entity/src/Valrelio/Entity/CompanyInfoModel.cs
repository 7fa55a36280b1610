/*
 * Short company summary: key, name, status and one contact's first name, last name and phone.
 */
using System;

namespace Valrelio.Entity
{
    public class CompanyInfoModel
    {
        public Guid? CID {get;set;}
        public string CompanyName {get;set;}
        public int? Status {get;set;}
        public string FirstName {get;set;}
        public string LastName {get;set;}
        public string ContactPhone {get;set;}
    }

}
