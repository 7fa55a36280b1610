/*
 * Company extended with a manual-entry flag, its shipping and billing addresses kept as two lists
 * of the same address type, and its follow-up records.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class CompanyEx : Company
    {
        /// <summary>
        /// 是否手动添加 true false
        /// </summary>
        public bool IsManual { get; set; }
        public List<CompanyAddress> ShppingAddressList { get; set; }
        public List<CompanyAddress> BillingAddressList { get; set; }

        public List<FollowRecord> FollowRecordList { get; set; }
    }
}
