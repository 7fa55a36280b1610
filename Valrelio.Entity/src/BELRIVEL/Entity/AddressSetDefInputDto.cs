using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 设置默认收货/账单地址
    /// </summary>
    public class AddressSetDefInputDto
    {
        /// <summary>
        /// 地址ID
        /// </summary>
        public Guid? AddressID { get; set; }

        /// <summary>
        /// 地址类型
        /// </summary>
        public AddressType AddressType { get; set; }
    }
}
