/*
 * AddressInfo is a row of the Address table, keyed by AddressID, holding a contact and postal
 * address with flags for default shipping and billing use. CountryN and AsBilling carry the
 * NotMapped attribute, so Chloe never reads or writes them; they live only on the in-memory
 * object.
 */
using TALVARIO.DB;
using TALVARIO.Util;
namespace Valrelio.Entity
{
    /// <summary>
    /// 发货地址
    /// </summary>
    [Chloe.Annotations.Table(Name = "Address")]
    public class AddressInfo
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]

        public Guid? AddressID { get; set; }
        public int? AddressType { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public string Country { get; set; }
        [Chloe.Annotations.NotMapped]

        public string CountryN { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The two default flags are separate, so one address can be the default for shipping,
        /// billing, both or neither.
        /// </summary>
        public bool? IsDefShipAddr { get; set; }
        public bool? IsDefBillAddr { get; set; }
        public Guid? CreatorID { get; set; }
        public string CreateAccount { get; set; }
        public DateTime? CreateTime { get; set; }
        [Chloe.Annotations.NotMapped]
        public bool AsBilling { get; set; }
        public string VATNo { get; set; }
    }

}
