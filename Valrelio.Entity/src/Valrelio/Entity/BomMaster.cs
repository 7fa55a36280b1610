/*
 * BomMaster is the header of a customer's parts inquiry list, stored in BomMaster, with customer
 * and address details, status strings and stored counters. Its lines are BomDetail rows whose BMID
 * equals this BMID; they are loaded into DetailList in memory. Many fields carry NotMapped and are
 * filled after a query for display, such as the saler's name, the follow-up count, credit flag,
 * colour, and customer level, tags and banner ids. Those fields are never saved, so changes made
 * to them are lost on update.
 */
using Valrelio.Entity;
using TALVARIO.DB;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "BomMaster")]
    public class BomMaster
    {
        /// <summary>
        /// Not auto-increment, so the code creating the header supplies the Guid.
        /// </summary>
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public Guid? BMID { get; set; }
        public string BomNo { get; set; }
        public DateTime? BomDate { get; set; }
        public Guid? CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Remark { get; set; }
        public string Currency { get; set; }
        public DateTime? CreateTime { get; set; }
        public Guid? CreatorID { get; set; }
        /// <summary>
        /// Only the id is stored; SalerName is not mapped and is filled separately.
        /// </summary>
        public Guid? SalerID { get; set; }
        [Chloe.Annotations.NotMapped]
        public string SalerName { get; set; }
        
        /// <summary>
        /// NoticeCount starts at 0 while the other counters stay null until set.
        /// </summary>
        public int? NoticeCount { get; set; } = 0;
        public int? DetailCount { get; set; }
        public int? QuoteCount { get; set; }
        public int? InquireCount { get; set; }
        public int? NoStockCount { get; set; }
        /// <summary>
        /// Not mapped and held as strings, so they are display values only.
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string DQCount { get; set; }
        [Chloe.Annotations.NotMapped]
        public string DICount { get; set; }

        public string FileUrl { get; set; }
        public string Country { get; set; }
        [Chloe.Annotations.NotMapped]
        public string CountryN { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string QuoteStatus { get; set; }
        public string InquireStatus { get; set; }
        public int? ErpID { get; set; }
        public int? RegSite { get; set; }
        public int? Status { get; set; }
        /// <summary>
        /// A second company reference, separate from CompanyID and CompanyName.
        /// </summary>
        public Guid? OCompanyID { get; set; }
        public string OCompanyName { get; set; }
        /// <summary>
        /// Null unless the detail rows are loaded into it.
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public List<BomDetail> DetailList { get; set; }

        /// <summary>
        /// 备货通知，附件列表
        /// </summary>
        public string DeliveryAttachUrl { get; set; }

        /// <summary>
        /// 来自pc和app，2来自app  默认0pc，1外贸网站
        /// </summary>
        public int OrderSource { get; set; }
       

        /// <summary>
        /// 跟进记录数
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public int FollowRecordCount { get; set; }

        /// <summary>
        /// 是否转入，true：转入； false：未转入
        /// </summary>
        public Boolean IsTransfer { get; set; }


        /// <summary>
        /// 授信客户
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public bool IsCredit { get; set; }

        /// <summary>
        /// 行跟进状态 0未跟进，1关注，2重点关注
        /// </summary>
        public int FollowState { get; set; }

        /// <summary>
        /// 根据询价单明细的询价日期判断，如果明细日期有小于3天的则为黄色（1），有小于等天的则为红色(2)，否则无填充
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public int FollowColor { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public string SourceBomNo { get; set; }  = string.Empty;

      
        /// <summary>
        /// 客户等级
        /// </summary>

        [Chloe.Annotations.NotMapped]
        public string CompanyLevel { get; set; } = string.Empty; 

        [Chloe.Annotations.NotMapped]
        /// <summary>
        /// 客户等级
        /// </summary>
        public string CompanyLevelName { get; set; } = string.Empty;

        /// <summary>
        /// 客户标签
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CompanyCategory { get; set; } = string.Empty;

        /// <summary>
        /// 客户标签
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CompanyCategoryName { get; set; } = string.Empty;

        /// <summary>
        /// 客户Banner Ids
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string CompanyBannerIds { get; set; } = string.Empty;

        public int? CancelReasonId { get; set; }
    }

}
