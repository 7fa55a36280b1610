/*
 * Chloe mapping of the CompanyAddress table, keyed by a nullable Guid and tied to a company
 * through CompanyID.
 */
using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 客户的收货地址
    /// </summary>
    [Table(Name ="CompanyAddress")]
    public class CompanyAddress
    {
        [Column(IsPrimaryKey =true)]
        public Guid? ID { get; set; }
        /// <summary>
        /// AddressType is a plain int, so an unset address is stored with type 0; this class does
        /// not define which values are allowed.
        /// </summary>
        public int AddressType { get; set; }
        public Guid? CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        //国家的字典码
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        //增值税号
        public string VATNo { get; set; }
    }
}
