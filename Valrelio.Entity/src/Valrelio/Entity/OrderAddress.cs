/*
 * OrderAddress is a row of the OrderAddress table holding the address attached to an order, tied
 * to it by OrderID and to a saved address by AddressID. It implements IEntityChange: most contact
 * and address fields carry an EntityChangeTrackingItem label, and Identifies supplies the company
 * name as the record's identifying text. Tracked strings default to empty, so a fresh instance
 * holds empty strings rather than nulls.
 */
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Entity
{
    [Chloe.Annotations.Table(Name = "OrderAddress")]
    public class OrderAddress: IEntityChange
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public Guid? OAID { get; set; }
        public Guid? OrderID { get; set; }
        public Guid? AddressID { get; set; }
        /// <summary>
        /// Non-nullable, so it is 0 until set, unlike the nullable field of the same name on
        /// AddressInfo.
        /// </summary>
        public int AddressType { get; set; }
        [Chloe.Annotations.NotMapped]
        public string CountryN { get; set; }


        [EntityChangeTrackingItem("联系人")]
        public string Contact { get; set; } = string.Empty;
        [EntityChangeTrackingItem("公司名称")]
        public string CompanyName { get; set; } = string.Empty;
        [EntityChangeTrackingItem("国家/地区")]
        public string Country { get; set; } = string.Empty;
        [EntityChangeTrackingItem("省/州")]
        public string State { get; set; } = string.Empty;
        [EntityChangeTrackingItem("城市")]
        public string City { get; set; } = string.Empty;
        [EntityChangeTrackingItem("地址")]
        public string Address { get; set; } = string.Empty;
        [EntityChangeTrackingItem("邮编")]
        public string PostalCode { get; set; } = string.Empty;
        [EntityChangeTrackingItem("电话")]
        public string Telephone { get; set; } = string.Empty;
        [EntityChangeTrackingItem("邮箱")]
        public string Email { get; set; } = string.Empty;
        [EntityChangeTrackingItem("税号")]
        public string VATNo { get; set; } = string.Empty;
        [EntityChangeTrackingItem("税号")]
        public string EINCode { get; set; } = string.Empty;
        /// <summary>
        /// These creator fields carry no tracking label.
        /// </summary>
        public Guid? CreatorID { get; set; }
        public string CreateAccount { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// Computed on every read from CompanyName and never stored; it returns whatever
        /// CompanyName holds, including an empty string.
        /// </summary>
        [Chloe.Annotations.NotMapped]
        public string Identifies => this.CompanyName;
    }

}
