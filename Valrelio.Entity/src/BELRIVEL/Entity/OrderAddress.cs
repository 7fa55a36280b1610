/*
 * Maps an address attached to an order to the OrderAddress table. OrderID ties it to the order and
 * AddressID to the saved address it came from. Its columns repeat most of AddressInfo's, so the
 * row holds its own copy of the contact and location data. AddressType here is a non-nullable int,
 * unlike AddressInfo.AddressType, so copying a null value needs an explicit fallback. VATNo and
 * EINCode have no initializer and stay null until set.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 订单地址
    /// </summary>
    [Table(Name = "OrderAddress")]
    public class OrderAddress
    {
        /// <summary>
        /// OAID is the primary key Chloe uses to find the row for updates and deletes. Nothing on
        /// this class generates it, so the caller assigns it before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? OAID { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 国外地址Id
        /// </summary>
        public Guid? AddressID { get; set; }

        /// <summary>
        /// 地址类型
        /// </summary>
        public int AddressType { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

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
        /// 美国公司VAT NO
        /// </summary>
        public string VATNo { get; set; }
        /// <summary>
        /// 美国公司EIN Code
        /// </summary>
        public string EINCode { get; set; }
    }
}
