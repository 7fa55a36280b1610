using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// RFQ sync envelope; its nested objects are created up front, so they are never null.
    /// </summary>
    public class RFQSyncDataModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to an empty message log instead of null.
        /// </summary>
        public MsgLogDto MsgLog { get; set; } = new MsgLogDto();

        /// <summary>
        /// Defaults to empty customer data instead of null.
        /// </summary>
        public CustomerDataModel CustomerData { get; set; } = new CustomerDataModel();

    }

    /// <summary>
    /// 修改状态
    /// </summary>
    public class RFQFollowStateDto
    {
        /// <summary>
        /// ID
        /// </summary>
        public Guid BMID { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public RFQFollowEnum State { get; set; }
    }
}
