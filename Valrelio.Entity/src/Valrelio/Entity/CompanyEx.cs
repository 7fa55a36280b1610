/*
 * Company plus its shipping and billing address lists, follow-up records, express accounts and the
 * IsManual and IsSyncToErp flags; none of these carry mapping attributes here.
 */
using Valrelio.Entity.Dtos.OutputDtos;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CompanyEx : Company
    {
        public bool IsManual { get; set; }

        public List<CompanyAddress> ShppingAddressList { get; set; }

        public List<CompanyAddress> BillingAddressList { get; set; }

        public List<FollowRecord> FollowRecordList { get; set; }

        public List<CompanyExpressAccountDto> CompanyExpressAccountList { get; set; }

        public bool IsSyncToErp { get; set; }

        /// <summary>
        /// 客户标签（详情里为标签本身）
        /// </summary>
        public new List<CompanyTag> CompanyTags { get; set; } = new List<CompanyTag>();
    }
}
