/*
 * Captures one event registration: name, company, contact, job and industry details and a planned
 * date kept as text. Strings default to null here, and Level is nullable but starts at 0.
 */
using System;

namespace Valrelio.Entity
{
    public class EventRegisterViewModel
    {
        public int ID { get; set; }

        public int Source { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string JobFunction { get; set; }
        public string JobTitle { get; set; }
        public string Industry { get; set; }
        public string PlanDate { get; set; }
        public int? Level { get; set; } = 0;
        public DateTime CreateAt { get; set; } = DateTime.Now;





    }
}
