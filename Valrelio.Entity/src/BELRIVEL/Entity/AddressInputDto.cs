namespace Valrelio.Entity
{
    /// <summary>
    /// 地址信息
    /// </summary>
    public class AddressInputDto
    {
        /// <summary>
        /// 地址类型ID
        /// </summary>
        public int? AddressType { get; set; }

        /// <summary>
        /// 公司名
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 省份/州
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 街道详细地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 邮编（Zip Code）
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// 联系电话2
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 税号
        /// </summary>
        public string VATNo { get; set; } = string.Empty;

        /// <summary>
        /// 增值税税号
        /// </summary>
        public string EINCode { get; set; } = string.Empty;

        /// <summary>
        /// 是否默认收货地址
        /// </summary>
        public bool? IsDefShipAddr { get; set; }
        /// <summary>
        /// 是否默认账单地址
        /// </summary>
        public bool? IsDefBillAddr { get; set; }
    }
}
