/*
 * Maps one saved customer address to the Address table through Chloe, keyed by the Guid AddressID.
 * It holds contact, location and tax fields, the IsDefShipAddr and IsDefBillAddr flags, and who
 * created the row and when. CountryN and AsBilling are [NotMapped]: Chloe neither reads nor writes
 * them, so they hold only what code sets on the loaded object.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 地址
    /// </summary>
    [Table(Name ="Address")]
    public class AddressInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        [Column(IsPrimaryKey =true)]
        public Guid? AddressID { get; set; }
        /// <summary>
        /// 地址类型
        /// </summary>
        public int? AddressType { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// Enable has no summary. New instances start with 1, so an insert that never assigns it
        /// stores 1. VATNo and EINCode below likewise start as empty strings, so an untouched
        /// instance saves them as empty text rather than NULL.
        /// </summary>
        public int Enable { get; set; } = 1;

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// 中文国家
        /// </summary>
        [NotMapped]
        public string CountryN { get; set; }

        /// <summary>
        /// 洲/省
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 美国公司VAT NO
        /// </summary>
        public string VATNo { get; set; } = string.Empty;
        /// <summary>
        /// 美国公司EIN Code
        /// </summary>
        public string EINCode { get; set; } = string.Empty;

        /// <summary>
        /// 默认发货地址
        /// </summary>
        public bool? IsDefShipAddr { get; set; }

        /// <summary>
        /// 默认结算地址
        /// </summary>
        public bool? IsDefBillAddr { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid? CreatorID { get; set; }

        /// <summary>
        /// 创建账号
        /// </summary>
        public string CreateAccount { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }


        /// <summary>
        /// 作为账单地址
        /// </summary>
        [NotMapped]
        public bool AsBilling { get; set; }
    }
}
