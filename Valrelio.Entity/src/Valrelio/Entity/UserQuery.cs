/*
 * Paged query over users by email, user name, nick name and company, plus a list of saler IDs, a
 * department ID and a list of RegSite values, all optional.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class UserQuery : BaseQuery
    {
        public string Email { get; set; }
        public string UserName { get; set; }
        public string NickName { get; set; }
        public string CompanyName { get; set; }
        public List<Guid?> SalerID { get; set; }
        public Guid? DeptID { get; set; }
        public List<int?> RegSite { get; set; }
    }
}
