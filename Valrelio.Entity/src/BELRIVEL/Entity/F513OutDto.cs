/*
 * Shapes for saving a BOM with its details and follow-up records, and for linking an RFQ to its
 * user, company, contact and login data.
 */
using System.Collections.Generic;
using Valrelio.Entity;

namespace BELRIVEL.Entity
{
    public class BomUpdateInputDto : TrafficSourceDto
    {
        /// <summary>
        /// 公司号
        /// </summary>
        public string CompanyCode { get; set; }

        /// <summary>
        /// Bom主信息
        /// </summary>
        public BomMaster Master { get; set; }

        /// <summary>
        /// Bom明细集合
        /// </summary>
        public List<BomDetail> DetailList { get; set; }

        /// <summary>
        /// 询价记录
        /// </summary>
        public List<FollowRecord> FollowRecordList { get; set; }
    }

    /// <summary>
    /// Each member starts as a new empty object or an empty string, so a new instance has no null
    /// members and NeedActive is false.
    /// </summary>
    public class RFQLinkageDto
    {
        public BomMaster Master { get; set; } = new BomMaster();
        public User User { get; set; } = new User();
        public Company Company { get; set; } = new Company();
        public Contact Contact { get; set; } = new Contact();
        public string Pwd { get; set; } = string.Empty;
        public bool NeedActive { get; set; } = false;
    }
}
