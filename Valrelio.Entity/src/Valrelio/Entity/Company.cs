/*
 * Chloe mapping of the Company table: a customer record with address, contact, saler, flag and
 * order-time fields. Several properties are NotMapped: SalerName, CountryN, SCount, IsNew,
 * LastSalerName and CompanyTags. They live only in memory, and code that uses the entity must fill
 * them.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table("Company")]
    public class Company
    {
        [Column(IsPrimaryKey = true)]
        public Guid? CompanyID { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public int? CompanyType { get; set; }
        public Guid? SalerID { get; set; }
        /// <summary>
        /// SalerName has no column; it starts null and stays so unless caller code sets it, for
        /// example from SalerID.
        /// </summary>
        [NotMapped]
        public string SalerName { get; set; }
        public string Country { get; set; }
        [NotMapped]
        public string CountryN { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string WebSite { get; set; }
        public string Email { get; set; }
        public string Contact { get; set; }
        public string Telephone { get; set; }
        public string PostalCode { get; set; }
        public string CompanyCategory { get; set; }
        public string CompanyLevel { get; set; }
        public string ClearingForm { get; set; }
        public string Remark { get; set; }
        public bool? IsBlack { get; set; }
        public bool? IsReg { get; set; }
        /// <summary>
        /// Status is a non-nullable int, so an unset company is saved with 0, while the flags
        /// around it may be null.
        /// </summary>
        public int Status { get; set; }
        public DateTime? CreateTime { get; set; }
        public string RegIP { get; set; }
        public string RegLocation { get; set; }
        public bool? IsDeleted { get; set; }
        [NotMapped]
        public int SCount { get; set; } = 0;
        [NotMapped]
        public bool IsNew { get; set; } = false;
        public int? ErpID { get; set; }
        public Guid? ParentID { get; set; }
        //是否潜在客户：用于判断红海客户的
        public bool IsPotential { get; set; } = false;
        //是否是信保客户
        public bool IsCredit { get; set; } = false;
        /// <summary>
        /// BannerIds defaults to an empty string rather than null, so a new Company saves an empty
        /// value unless it is set.
        /// </summary>
        public string BannerIds { get; set; } = string.Empty;

        /// <summary>
        /// 首次订单时间
        /// </summary>
        public DateTime? FirstOrderTime { get; set; }
        /// <summary>
        /// 最后订单时间
        /// </summary>
        public DateTime? LastOrderTime { get; set; }
        /// <summary>
        /// 首次完成订单时间
        /// </summary>
        public DateTime? FirstCompletOrderTime { get; set; }
        /// <summary>
        /// 转移时间
        /// </summary>
        public DateTime? TransferTime { get; set; }
        /// <summary>
        /// 最后一个联系的id
        /// </summary>
        public Guid? LastSalerId { get; set; }
        /// <summary>
        /// 最后一个联系的人名
        /// </summary>
        [NotMapped]
        public string LastSalerName { get; set; } = string.Empty;
        /// <summary>
        /// CompanyTags starts as an empty list, so callers can add to it without a null check;
        /// being NotMapped, it is never saved with the row.
        /// </summary>
        [NotMapped]
        public List<CompanyTagRel> CompanyTags { get; set; } = new List<CompanyTagRel>();
    }
}
